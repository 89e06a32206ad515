using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using JsonFx.Json;

public class GameLogic_Single : MonoBehaviour
{
    // 游戏的当前状态 游戏未开始 ， 倒计时 ， 游戏进行中 ， 游戏结束（胜利获失败）
    [HideInInspector]
    public enum_GameStatus m_GameStatus = enum_GameStatus.GameNotStart;

    // 玩家开始操作前的 倒计时
    protected bool b_ShowingCountDown = false;

    // 用于指令 子类进行游戏的初始化操作
    protected bool b_InitScene = false;

    // 专门用来提示新手教程的预设单体
    [HideInInspector]
    public GameObject go_UINewGuide;

    // 基类里指向 当前本关卡真正的新手逻辑
    [HideInInspector]
    public NewGuideManager m_NewGuide;

    // 确保所有资源加载完成
    protected bool b_LoadAllAssets = false;

    // 用于限制游戏时间
    protected float f_GameLeftTime = 0f;

    // 初始游戏时间
    protected float f_GameTotalTime = 0f;

    // 游戏开始前的准备时间
    protected float f_GameGetReadyTime = 4f;

    // 积分变换比例因子
    protected int i_TimeIntegralFactor = 0;

    // 用于将每秒钟的时间变化量在UI上显示
    protected float f_AddTimeToOneSecond = 0f;

    // 用于控制当前游戏中的角色
    protected SinglePlayerController m_Player;

    // 记录是否进行过玩家死亡的执行逻辑
    protected bool b_ActionGameLost = false;

    // 记录是否进行过第一次倒计时
    private bool b_CountDownFirstOver = false;

    #region Prop
    // 所有的道具相关设置
    protected SingleMode_PropsSetting m_PropSetting;
    // 配合InstantiateAnProp函数里读取道具位置  实行随机道具但不随机道具位置
    protected int i_FlagRandomPosition = 0;
    // 游戏进行中 获得道具的个数
    [HideInInspector]
    public int i_GetPropNum = 0;
    // 用于将道具的生成坐标随机打乱而已。
    protected int[] order;
    // 用于判断，随机道具的消失后，是否要重新出现也
    protected Hashtable hash_Props = new Hashtable();
    // 作为单个道具的数据
    public class PropsInfo
    {
        // 道具的销毁时间
        public float f_DestroyTime;
        // 记录道具的单体对象
        public GameObject go_Prop;
    }
    #endregion


    // 是否开启排行版的自动追加
    [HideInInspector]
    public bool b_OpenFakeRankingSystem = false;

    [HideInInspector]
    public SingleLevelRankData fakeRankingInfo;

    // 用于保存关卡
    private int i_CurLevel;

    // 超越实际排名的数据
    protected int i_BeyondStep = 0;

    protected int i_BeyondCount = 0;

    public void Init(float totalTime , int integralFactor)
    {
        i_TimeIntegralFactor = integralFactor;
        // 针对该关卡做 时间初始化
        if (totalTime != 0f)
        {
            f_GameLeftTime = totalTime;
            f_GameTotalTime = totalTime;


            // 针对新手第4关做特殊初始化
            if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention && GlobalController.m_CurrentGameSettings.i_NewGuideStep <= 3 && SingleModeManager.GetThis().s_LoadLevelName == "Level_4")
            {
                f_GameLeftTime = 30f;
                f_GameTotalTime = 30f;
            }

            SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().SetTimeLeft((int)f_GameLeftTime);
        }
        else
        {
            SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_TimeLeft.SetActive(false);
            SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_TimeLeftBg.SetActive(false);
        }

        // 无限关卡模式故作隐藏数字排行并替换为阶段里程碑
        if (SingleModeManager.GetThis().s_LoadLevelName == "Level_1" ||
            SingleModeManager.GetThis().s_LoadLevelName == "Level_2" ||
            SingleModeManager.GetThis().s_LoadLevelName == "Level_3" ||
            SingleModeManager.GetThis().s_LoadLevelName == "Level_6" ||
            SingleModeManager.GetThis().s_LoadLevelName == "Level_9")
        {
            SingleModeManager.GetThis().m_UI.HidePlayerScorePanel();
        }
    }

    IEnumerator Start()
    {
        // 将当前的关卡数保存
        i_CurLevel = System.Convert.ToInt32(SingleModeManager.GetThis().s_LoadLevelName.Substring(6));

        // 是否开启排行伪排序
        if (GlobalController.GetThis().hash_FakeRankingInfo.ContainsKey(i_CurLevel))
        {
            b_OpenFakeRankingSystem = true;
            fakeRankingInfo = GlobalController.GetThis().hash_FakeRankingInfo[i_CurLevel] as SingleLevelRankData;
        }

        string temp_JsonData = string.Empty;

        if (Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            WWW www = new WWW(AssetLoadManager.GetAssetDataPath("/JsonData/GameSettings/SinglePlay_PropsSetting.txt"));
            yield return www;
            temp_JsonData = www.text;
        }
        else
        {
            temp_JsonData = File.ReadAllText(AssetLoadManager.GetAssetDataPath("/JsonData/GameSettings/SinglePlay_PropsSetting.txt"));
        }

        int level;

        if (GlobalController.GetThis().IfNewGuideLevel())
        {
            // 因JSON第11个条目的关系
            // 判断是否为凤凰岛的新手关
            if (SingleModeManager.GetThis().s_LoadLevelName == "Level_94")
            {
                level = 10;
            }
            else
            {
                level = 0;
            }
        }
        else
        {
            level = System.Convert.ToInt32(SingleModeManager.GetThis().s_LoadLevelName.Substring(6)) - 1;
        }




        m_PropSetting = JsonReader.Deserialize<SingleMode_PropsSetting[]>(temp_JsonData)[level];

        Init_ThisMode();
    }

    // 用于真正的初始化关卡
    public virtual void Init_ThisMode()
    {

    }

    // 默认先加载指定背景音乐
    void Awake()
    {
        int rd = Random.Range(0, 3);
        switch (rd)
        {
            case 0:
                GlobalController.GetThis().PlayBGMusic(MUSIC_BG.Background_Game_Happy_01);
                break;
            case 1:
                GlobalController.GetThis().PlayBGMusic(MUSIC_BG.Background_Game_Happy_02);
                break;
            case 2:
                GlobalController.GetThis().PlayBGMusic(MUSIC_BG.Background_Game_Happy_03);
                break;


        }


        m_GameStatus = enum_GameStatus.GameNotStart;
        LoadNewGuide(SingleModeManager.GetThis().s_LoadLevelName);
    }

    void Update()
    {
        switch (m_GameStatus)
        {
            case enum_GameStatus.GameNotStart:
                break;
            case enum_GameStatus.GameCountDownLock:
                CountDowning();

                if (b_CountDownFirstOver)
                {
                    TotalTimeCounting();
                }

                break;
            case enum_GameStatus.GamePlaying:
                GamePlaying();
                break;
            case enum_GameStatus.GameStop:
                break;
            case enum_GameStatus.GameFail:
                TotalTimeCounting();
                if (!b_ActionGameLost)
                {
                    GameLost();
                }
                break;
            case enum_GameStatus.GameWin:
                break;
        }
    }

    // 用于加载新手UI界面 和 新手逻辑脚本
    public void LoadNewGuide(string level)
    {
        switch (level)
        {
            case "Level_91":
                go_UINewGuide = Instantiate(Resources.Load("Prefabs/UI/UI_NewGuide")) as GameObject;
                go_UINewGuide.transform.position = new Vector3(10000.0f, 10000.0f, 10000.0f);
                m_NewGuide = gameObject.AddComponent<Guide_Level91>();
                break;
            case "Level_92":
                go_UINewGuide = Instantiate(Resources.Load("Prefabs/UI/UI_NewGuide")) as GameObject;
                go_UINewGuide.transform.position = new Vector3(10000.0f, 10000.0f, 10000.0f);
                m_NewGuide = gameObject.AddComponent<Guide_Level92>();
                break;
            case "Level_93":
                go_UINewGuide = Instantiate(Resources.Load("Prefabs/UI/UI_NewGuide")) as GameObject;
                go_UINewGuide.transform.position = new Vector3(10000.0f, 10000.0f, 10000.0f);
                m_NewGuide = gameObject.AddComponent<Guide_Level93>();
                break;
            case "Level_2":
                go_UINewGuide = Instantiate(Resources.Load("Prefabs/UI/UI_NewGuide")) as GameObject;
                go_UINewGuide.transform.position = new Vector3(10000.0f, 10000.0f, 10000.0f);
                m_NewGuide = gameObject.AddComponent<Guide_Level2_New>();
                break;
            case "Level_94":
                go_UINewGuide = Instantiate(Resources.Load("Prefabs/UI/UI_NewGuide")) as GameObject;
                go_UINewGuide.transform.position = new Vector3(10000.0f, 10000.0f, 10000.0f);
                m_NewGuide = gameObject.AddComponent<Guide_Level94>();
                break;
        }
    }


    // 关卡真正的第一帧开始 也就是选择人物逻辑结束后才会调用
    public void LogicBegin()
    {
        if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention && GlobalController.m_CurrentGameSettings.i_NewGuideStep == 3 && GlobalController.GetThis().GetLoadLevelName() == "Level_4")
        {
            SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_TimeLeftBg.SetActive(true);
            SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_TimeLeft.SetActive(true);
            Camera.main.transform.localPosition = new Vector3(8.14f, 2.868f, -2.731f);
            Camera.main.transform.localEulerAngles = new Vector3(12.48f, 240.0f, 0f);

            // 通知第4关教程
            SingleModeManager.GetThis().m_UI.transform.parent.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);

            return;
        }

        SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().panel_PlayerScore.SetActive(true);

        if (f_GameTotalTime != 0.0f)
        {



            SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_TimeLeftBg.SetActive(true);
            SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_TimeLeft.SetActive(true);
        }

        if (GetComponent<GameLogic_MisteryTreasure2>())
        {
            SingleModeManager.GetThis().m_UI.panel_TreasureState.SetActive(true);
        }

        m_GameStatus = enum_GameStatus.GameCountDownLock;
        JoyStickController.SetJoyStickEnable(false);

        SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().ShowCountDown();
        m_Player = SingleModeManager.GetThis().InitPlayer();
        SingleModeManager.GetThis().InitLevelDirection();

        if (m_NewGuide)
        {
            m_NewGuide.Init(m_Player, go_UINewGuide.GetComponent<UI_NewGuide>());
        }
    }

    // 倒计时记数
    public void CountDowning()
    {
        // 倒计时结束 可以操作
        f_GameGetReadyTime -= Time.deltaTime;
        if (f_GameGetReadyTime < 0.0f)
        {
            m_GameStatus = enum_GameStatus.GamePlaying;
            b_ActionGameLost = false;
            m_Player.b_PlayerControl = true;

            cls_Player.SetController();

            SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_ShowSettingButton.SetActive(true);

            SingleModeManager.GetThis().InitLevelDirection();

            b_CountDownFirstOver = true;

            // 通知引导进行开始
            if (m_NewGuide)
            {
                m_NewGuide.Begin();
            }
        }
    }

    // 默认总时间统计函数
    public virtual void GamePlaying()
    {
        if (f_GameTotalTime != 0)
        {
            f_GameLeftTime = f_GameLeftTime - Time.deltaTime;

            if (f_GameLeftTime < 0)
            {
                m_Player.Lose();
            }

            f_AddTimeToOneSecond += Time.deltaTime;

            if (f_AddTimeToOneSecond > 1.0f)
            {
                if (SingleModeManager.GetThis().UIController)
                {
                    if (f_GameLeftTime > 0)
                    {
                        SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().SetTimeLeft((int)f_GameLeftTime);
                    }
                }

                f_AddTimeToOneSecond = 0.0f;
            }
        }
    }

    // 默认关卡胜利执行函数
    public virtual void GameWin()
    {
        m_GameStatus = enum_GameStatus.GameWin;

        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEndSingleMode(System.Convert.ToInt32(SingleModeManager.GetThis().s_LoadLevelName.Substring(6)), 0, 0, 0);

        m_Player.DeleteAllFood();
        UnEnableControl();
    }

    // 默认关卡胜利返回函数  将会通知 UI胜利面板
    public virtual void GameWinReturn(SingleLevelFinish info)
    {
        SingleModeManager.GetThis().UIController.transform.parent.gameObject.SetActive(false);

        GameObject ob = Instantiate(Resources.Load("Prefabs/UI/UI_SingleGameFinish")) as GameObject;
        ob.GetComponent<UI_SingleGameFinish>().ShowGameFinishEX(info);

        SetNewGuideDone(System.Convert.ToInt32(SingleModeManager.GetThis().s_LoadLevelName.Substring(6)));
    }

    // 玩家死亡执行函数
    public virtual void GameLost()
    {
        b_ActionGameLost = true;

        if (SingleModeManager.GetThis().UIController)
        {
            SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().ShowGameLoseInfo((int)(f_GameTotalTime - f_GameLeftTime));
        }

        UnEnableControl();
    }

    // 肥熊猫到达终点
    public virtual void ReachFatPanda(GameObject go_Panda)
    {
        go_Panda.GetComponent<BoxCollider>().enabled = false;
        Destroy(go_Panda, 2.0f);

        m_Player.Win();
        GameWin();
    }

    // 玩家吃到道具时的 计数
    public virtual void PlayerGetProps(int id)
    {
        i_GetPropNum++;
    }

    // 判断是否能吃该道具
    public virtual bool IfCanGetThisProp(int id , GameObject go = null)
    {
        return true;
    }

    // 避免关卡结束后玩家依旧可以操作
    protected void UnEnableControl()
    {
        m_Player.b_PlayerControl = false;
        m_Player.m_BufferManager.RemoveAllBuffer();

        JoyStickController.SetJoyStickEnable(false);
        Camera.main.GetComponent<CameraSinglePlay>().b_TouchRotateCam = false;
    }

    // 暂停和继续游戏进行
    public void GameStopAndContinue()
    {


        if (m_GameStatus == enum_GameStatus.GamePlaying)
        {
            m_GameStatus = enum_GameStatus.GameStop;

            m_Player.gameObject.SetActive(false);
        }
        else if (m_GameStatus == enum_GameStatus.GameStop)
        {
            m_GameStatus = enum_GameStatus.GamePlaying;
            m_Player.gameObject.SetActive(true);
            m_Player.m_Animation.EnforcePlay();
        }
    }

    // 在指定位置生成 单体道具
    protected GameObject InstantiateAnProp()
    {
        GameObject obj = null;

        // 根据道具总的概率判断生成哪个道具
        int num = Random.Range(1, 100);
        int range = 0;
        int id = 0;
        for (int i = 0; i < m_PropSetting.i_Probabilitys.Length; i++)
        {
            range += m_PropSetting.i_Probabilitys[i];

            if (num < range)
            {
                id = i;
                break;
            }
        }

        // 生成道具  每次都必须生成新的位置  所以就必须对数组打乱，
        // 另外所谓随机出现在极限位置 只是 首先随机出现才导致的
        // 所以满足 不重复 取点，随机生成道具的点位置为先 所属的点位置范围并打乱 生成的点位置即可。
        obj = AssetLoadManager.GetThis().InstantiateProps(m_PropSetting.i_PropsID[id],
                                                            m_PropSetting.vec3_Postions[order[i_FlagRandomPosition]].x,
                                                                m_PropSetting.vec3_Postions[order[i_FlagRandomPosition]].y,
                                                                    m_PropSetting.vec3_Postions[order[i_FlagRandomPosition]].z);

        // 在道具位置生成出现特效
        GameObject ob = Instantiate(Resources.Load("Prefabs/Effect/E_Fluctuating")) as GameObject;
        ob.transform.position = obj.transform.position + new Vector3(0, 1, 0);
        Destroy(ob, 1.0f);

        // 最终存储道具生成点的具体信息啊！！
        if (!hash_Props.ContainsKey(i_FlagRandomPosition))
        {
            PropsInfo obs = new PropsInfo();
            obs.f_DestroyTime = m_PropSetting.f_PropExsitTime;
            obs.go_Prop = obj;
            hash_Props.Add(i_FlagRandomPosition, obs);
        }
        else
        {
            Destroy(((PropsInfo)hash_Props[i_FlagRandomPosition]).go_Prop);
            ((PropsInfo)hash_Props[i_FlagRandomPosition]).f_DestroyTime = m_PropSetting.f_PropExsitTime;
            ((PropsInfo)hash_Props[i_FlagRandomPosition]).go_Prop = obj;
        }

        // 将道具的位置信息保存在类里 用于道具到期消失 和 道具被吃后的数据清理工作
        obj.GetComponent<cls_Prop>().SetIndex(i_FlagRandomPosition);

        // 更改新道具生成坐标点
        i_FlagRandomPosition++;
        if (i_FlagRandomPosition >= m_PropSetting.vec3_Postions.Length)
        {
            i_FlagRandomPosition = 0;
        }

        return obj;
    }

    // 重载  指定道具生成位置
    protected GameObject InstantiateAnProp(int prop_id)
    {
        int beginPos = i_FlagRandomPosition;


        // 如果 当前点不能放道具，就换到下一个点。
        while (hash_Props.ContainsKey(i_FlagRandomPosition))
        {
            i_FlagRandomPosition++;
            if (i_FlagRandomPosition >= m_PropSetting.vec3_Postions.Length)
            {
                i_FlagRandomPosition = 0;
            }

            if (i_FlagRandomPosition == beginPos)
            {
                Debug.LogError("参数配置错误 !!  info Alex ");
                break;
            }
                
        }

        // 生成道具  每次都必须生成新的位置  所以就必须对数组打乱，
        // 另外所谓随机出现在极限位置 只是 首先随机出现才导致的
        // 所以满足 不重复 取点，随机生成道具的点位置为先 所属的点位置范围并打乱 生成的点位置即可。
        GameObject obj = null;

        if (prop_id == 0)
        {
            // 根据道具总的概率判断生成哪个道具
            int num = Random.Range(1, 100);
            int range = 0;
            int id = 0;
            for (int i = 0; i < m_PropSetting.i_Probabilitys.Length; i++)
            {
                range += m_PropSetting.i_Probabilitys[i];

                if (num < range)
                {
                    id = i;
                    break;
                }
            }

            obj = AssetLoadManager.GetThis().InstantiateProps(m_PropSetting.i_PropsID[id],
                                                                m_PropSetting.vec3_Postions[order[i_FlagRandomPosition]].x,
                                                                    m_PropSetting.vec3_Postions[order[i_FlagRandomPosition]].y,
                                                                        m_PropSetting.vec3_Postions[order[i_FlagRandomPosition]].z);
        }
        else
        {
            obj = AssetLoadManager.GetThis().InstantiateProps(prop_id,
                                                                m_PropSetting.vec3_Postions[order[i_FlagRandomPosition]].x,
                                                                    m_PropSetting.vec3_Postions[order[i_FlagRandomPosition]].y,
                                                                        m_PropSetting.vec3_Postions[order[i_FlagRandomPosition]].z);
        }

        // 在道具位置生成出现特效
        GameObject ob = Instantiate(Resources.Load("Prefabs/Effect/E_Fluctuating")) as GameObject;
        ob.transform.position = obj.transform.position + new Vector3(0, 1, 0);
        Destroy(ob, 1.0f);

        // 最终存储道具生成点的具体信息啊！！
        if (!hash_Props.ContainsKey(i_FlagRandomPosition))
        {
            PropsInfo obs = new PropsInfo();
            obs.f_DestroyTime = m_PropSetting.f_PropExsitTime;
            obs.go_Prop = obj;
            hash_Props.Add(i_FlagRandomPosition, obs);
        }
        else
        {
            Debug.Log("Logical Error !");
            Destroy(((PropsInfo)hash_Props[i_FlagRandomPosition]).go_Prop);
            ((PropsInfo)hash_Props[i_FlagRandomPosition]).f_DestroyTime = m_PropSetting.f_PropExsitTime;
            ((PropsInfo)hash_Props[i_FlagRandomPosition]).go_Prop = obj;
        }

        // 将道具的位置信息保存在类里 用于道具到期消失 和 道具被吃后的数据清理工作
        obj.GetComponent<cls_Prop>().SetIndex(i_FlagRandomPosition);

        // 更改新道具生成坐标点
        i_FlagRandomPosition++;
        if (i_FlagRandomPosition >= m_PropSetting.vec3_Postions.Length)
        {
            i_FlagRandomPosition = 0;
        }

        return obj;
    }

    // 删除指定ID的道具  并加入道具间隔 生成
    protected void DeteleProp(int id)
    {
        if (hash_Props.ContainsKey(id))
        {
            if (((PropsInfo)hash_Props[id]).go_Prop)
            {
                Destroy(((PropsInfo)hash_Props[id]).go_Prop);
            }

            hash_Props.Remove(id);

#if UNITY_EDITOR
            Debug.Log("当前删除道具 ID ： " + id);
#endif

            Invoke("InstantiateAnProp", m_PropSetting.f_RandomMissingTime);

        }
        else
        {
            Debug.Log("Already being delete !");
        }
    }

    // 删除指定ID的道具 不加道具产生间隔
    protected void OnlyDeteleProp(int id)
    {
        if (hash_Props.ContainsKey(id))
        {
            if (((PropsInfo)hash_Props[id]).go_Prop)
            {
                Destroy(((PropsInfo)hash_Props[id]).go_Prop);
            }

            hash_Props.Remove(id);
        }
        else
        {
            Debug.LogError("Logical Error !");
        }
    }

    // 用于将道具的生成坐标随机打乱而已。。
    protected void InitPropOrder()
    {
        // 自所以创建这个数组 是因为我设计坐标点的时候避免不了重复 
        order = new int[m_PropSetting.vec3_Postions.Length];
        for (int i = 0; i < m_PropSetting.vec3_Postions.Length; i++)
        {
            order[i] = i;
        }

        for (int i = 0; i < m_PropSetting.vec3_Postions.Length; i++)
        {
            int ru = Random.Range(0, m_PropSetting.vec3_Postions.Length);
            int rd = Random.Range(0, m_PropSetting.vec3_Postions.Length);

            int temp = order[ru];
            order[ru] = order[rd];
            order[rd] = temp;
        }
    }

    // 倒计时及失败状态下的总时间统计 时间耗尽时判定胜利
    private void TotalTimeCounting()
    {
        if (f_GameTotalTime != 0)
        {
            f_GameLeftTime = f_GameLeftTime - Time.deltaTime;

            if (f_GameLeftTime < 0)
            {
                GameWin();
            }

            f_AddTimeToOneSecond += Time.deltaTime;

            if (f_AddTimeToOneSecond > 1.0f)
            {
                if (SingleModeManager.GetThis().UIController)
                {
                    if (f_GameLeftTime > 0)
                    {
                        SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().SetTimeLeft((int)f_GameLeftTime);
                    }
                }

                f_AddTimeToOneSecond = 0.0f;
            }
        }
    }

    // 用于标记完成新手教程
    public void SetNewGuideDone(int level)
    {
        if (level != 91 &&
            level != 92 &&
            level != 93 &&
            level != 94)
        {
            return;
        }


        level = level - 91;

        TechingLevelConfiguration m_config = GlobalController.GetThis().m_TechingInfo;

        if (m_config.status[level] != 1)
        {
            m_config.status[level] = 1;

            if (level == 3)
            {
                m_config.b_DieDieLeFristIn = true;
            }

            

            GlobalController.GetThis().SaveTechingInfo();
        }
    }

    // 用于玩家排名超越
    public void ShowPlayeRankingBeyondInfo()
    {
        SingleModeManager.GetThis().m_UI.ShowPlayerBeyondInfo(string.Empty);
    }


    // 超越排行助手 
    // 使用了两个计数器 来强制控制副本的排名超越速度和范围
    public void CheckFakeRanking(int curIntegral)
    {
        if (fakeRankingInfo.stepLen == 0)
        {
            Debug.LogError("Data Bug , info Sam. StepLen = 0");

            return;
        }

        int fake_i_NowRanking = fakeRankingInfo.data.Length;

        for (int i = 0; i < fakeRankingInfo.data.Length; i++)
        {
            if (curIntegral > fakeRankingInfo.data[i])
            {
                fake_i_NowRanking = i;
                break;
            }
        }

        int range;

        if (fakeRankingInfo.r == 0)
        {
            range = fakeRankingInfo.data.Length - 1;
        }
        else if (fakeRankingInfo.r == 1)
        {
            range = 0;
        }
        else
        {
            range = fakeRankingInfo.r / fakeRankingInfo.stepLen + 1;
        }

        int chazhi = 0;
        if (fake_i_NowRanking < range)
        {
            i_BeyondStep++;
            if (fake_i_NowRanking != 0)
            {
                fakeRankingInfo.r = fakeRankingInfo.stepLen * (fake_i_NowRanking - 1) + 5;
            }
            else
            {
                fakeRankingInfo.r = 1;
            }

            chazhi = (range - fake_i_NowRanking) * fakeRankingInfo.stepLen + Random.Range(0, fakeRankingInfo.stepLen);
            i_BeyondCount += chazhi;
        }

        // 在超越了 实际排名后  服务啊器尚未给出反馈。  此时依旧允许超越排名
        if (chazhi > 0)
        {
            string con = "你在当前副本的排名攀升至" + fakeRankingInfo.r.ToString() + "名！";

            if (fakeRankingInfo.r == 1)
            {
                con = "恭喜您！目前副本排名世界第一！";
            }
            SingleModeManager.GetThis().m_UI.ShowPlayerBeyondInfo(con);
        }


    }
}
