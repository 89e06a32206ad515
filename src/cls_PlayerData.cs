/*
 * Keeps the local player's animal record and level lock status in a component that survives scene
 * loads and is reached through a static accessor. Experience and gold changes are sent through the
 * network component, and ServerCallChangePlayerData copies a change record into the stored animal
 * and the hall display.
 */
using UnityEngine;

public class cls_PlayerData : MonoBehaviour
{
    //当前玩家选择的Player
    public static int currentChoicePlayer = 0;

	public static int lastChoicePlayer = 0;

    private static cls_PlayerData m_PlayerData;

    private Animal m_Animal;//自己的信息.......

    private SingleLevelLockStatus m_LevelLockStatus;//自己的星级点阵信息.......

    void Awake()
    {
        // The last instance to wake becomes the one GetPlayerData returns. Before any Awake, it
        // returns null.
        m_PlayerData = this;


    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public static cls_PlayerData GetPlayerData()
    {

        return m_PlayerData;
    }

    /// <summary>
    /// 获得我自己的动物信息
    /// </summary>
    /// <returns></returns>
    public Animal GetMyAnimal()
    {

        return m_Animal;
    }

    public void SetMyAnimal(Animal animal)//用户数据
    {
        m_Animal = animal;
    }


    //改变经验
    public static void ChangeExp(int i)
    {

        // Zero or negative experience is ignored, while ChangeGold sends any value, including
        // negative ones.
        if (i <= 0)
            return;

        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageChangeExp(i);

    }

    //改变金币数量
    public static void ChangeGold(int i)
    {

        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageChangeGold(i);

    }
    //请求更新玩家数据
    public void ServerCallChangePlayerData(AnimalChange changeInfo)
    {

        // SetMyAnimal must run first, because m_Animal is used here without a null check.
        m_Animal.jb = changeInfo.jb;
        m_Animal.exp = changeInfo.exp;
        m_Animal.grade = changeInfo.grade;
        m_Animal.yb = changeInfo.yb;

        GameObject go = GameObject.Find("HallManager");
        if (go != null)
            go.GetComponent<HallManager>().SetCoinAndMoneyAndStar(changeInfo);


    }

    //改变玩家数据
    public void SetMyAnimalDeskRole(Animal animal)
    {
        m_Animal = animal;
		
    }

    public void SetLevelLockStatus(SingleLevelLockStatus s)
    {
        m_LevelLockStatus = s;
    }

    public SingleLevelLockStatus GetLevelLockStatus()
    {

        return m_LevelLockStatus;
    }

}
