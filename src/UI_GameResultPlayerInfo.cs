/*
 * Fills and animates one player's row on the game-result screen, either from a single-player
 * finish record via InitalSingleInfo or from a multiplayer final score via IntialMultyInfo. Update
 * chooses its branch from the mode flag and reads the data those methods store, so one of them has
 * to run before the first frame. Score, coin and gained experience then count up from zero as the
 * shared weight f_ShowExpTime falls from 1 to 0. For the local player, the experience bar also
 * moves from the pre-game total to the current total, and each level is looked up in EXP_INTERVAL.
 */
using UnityEngine;

public class UI_GameResultPlayerInfo : MonoBehaviour 
{

    public UILabel label_WorldRecord;       //世界纪录
    public UILabel label_MyRecord;          //我的纪录
    private SingleLevelFinish m_SingleData;
    private bool b_SinglePlay = false;


    //单机模式下，本次成绩
    public UISprite sprite_head;            //头像
    public UILabel label_sort;              //名次
    public UILabel label_name;              //昵称
    public UILabel label_score;             //得分
    public UILabel label_ex;                //经验值
    public UILabel label_prop;              //道具(单机无)
    public UILabel label_pandaGold;         //熊猫金币(单机无)
    public UILabel label_Coin;              //金币

    public UISprite sprite_Prop;            //道具图片(单机无）
    public UISprite sprite_PandaGold;       //熊猫图片（单机无）
    public UISprite sprte_Coin;              //金币图片（单机无）

    public GameObject go_LevelUp;           //是否升级
    private UISlider myExpSlider;           
    private UILabel myExpLabel;

    private int i_ToNextExp;                    //升级到下一级需要的经验
    private float f_currentExp;                 //中间值经验
    private float f_targetExp;                  //目标经验
    private int i_origExp;                      //上一次的经验
    private int i_origLv;

    private int i_AddExp;

    private MSG_GameFinalScore info;

    /// <summary>
    /// Shared animation weight: 1 shows the start values and 0 shows the targets; it drops by half
    /// of each frame's deltaTime, so the count-up lasts about two seconds.
    /// </summary>
    private float f_ShowExpTime = 1f;
    private float f_currentShowCoin;
    private float f_currentShowScore;
    private float f_currentShowExp;

    public GameObject go_myselfBG;
    private bool isMyself = false;   //是否是本人的数据条目

    private bool isLevelUp = false;

    /// <summary>
    /// Cumulative experience thresholds: GetCurrentLV returns the first index whose value exceeds
    /// the experience, so entry n is the upper bound of level n and entry n-1 is its lower bound.
    /// </summary>
    private static int[] EXP_INTERVAL = new int[] {0, 40, 150, 386, 837, 1616, 2868, 4766,7510, 11333, 16492, 23276, 32002, 43014, 56689, 73428,
            93664, 117858, 146498, 180105, 219224, 264432, 316334, 375562, 442781, 518680, 603980, 699430, 805806, 923917, 1054596, 1198708,
				1357146, 1530830, 1720713, 1927772, 2153016, 2397482, 2662234, 2948369, 3257008, 3589304, 3946438, 4329618,
				4740085, 5179104, 5647972, 6148014, 6680582, 7247061, 7848860, 8487420, 9164210, 9880726, 10638497, 11439076,
				12284048, 13175026, 14113650, 15101593, 16140552, 17232256, 18378462, 19580954, 20841549, 22162088, 23544444,
				24990518, 26502238, 28081565, 29730484, 31451012, 33245194, 35115102, 37062841, 39090540, 41200360, 43394490,
				45675146, 48044577, 50505056, 53058888, 55708406, 58455970, 61303973, 64254832, 67310996, 70474942, 73749174,
				77136229, 80638668, 84259084, 88000098, 91864358, 95854545, 99973364, 104223552, 108607874, 113129122, 117790121, 122593725};

    public void InitalSingleInfo(SingleLevelFinish data , UISlider slider , UILabel expLabel)
    {
        myExpSlider = slider;
        myExpLabel = expLabel;
        this.m_SingleData = data;
        this.b_SinglePlay = true;
        sprite_head.spriteName = ImageName.ImageName_HeadIcon + (cls_PlayerData.GetPlayerData().GetMyAnimal().headImageId+1);
        label_ex.text = data.exp.ToString();
        label_Coin.text = data.jb.ToString();
        label_name.text = cls_PlayerData.GetPlayerData().GetMyAnimal().userName;
        // Without slls the record label is left as it is. Otherwise slls.bs is compared with this
        // run's score when bs is positive, else slls.bt is compared, and the larger value is
        // shown.
        if (data.slls != null)
        {
            if (data.slls.bs > 0)
            {
                if (data.slls.bs > data.s)
                {
                    label_MyRecord.text = data.slls.bs.ToString();
                }
                else
                {
                    label_MyRecord.text = data.s.ToString();
                }
            }
            else
            {
                if (data.slls.bt > data.s)
                {
                    label_MyRecord.text = data.slls.bt.ToString();
                }
                else
                {
                    label_MyRecord.text = data.s.ToString();
                }
            }
        }
        label_WorldRecord.text = data.bs.ToString();
        
        // Experience before this game is the current total minus the gain. Example: a total of 160
        // after gaining 30 gives 130; level 3 differs from level 2, so the level-up marker appears
        // after one second.
        f_currentExp = i_origExp = cls_PlayerData.GetPlayerData().GetMyAnimal().exp - data.exp;
        if (GetCurrentLV(cls_PlayerData.GetPlayerData().GetMyAnimal().exp) != GetCurrentLV(f_currentExp))
        {
            Invoke("ShowLevelUp", 1f);
            isLevelUp = true;
        }
        ShowExp();
        
    }

    public void IntialMultyInfo(int sort,MSG_GameFinalScore info, UISlider slider , UILabel expLabel)
    {
            this.info = info;
            LevelManager lManager = cls_SmartFoxNetwork.GetSmartFoxNetwork().GetLevelManager();
            // Requires the level manager's player table to hold a PlayerController3 under info.id.
            sprite_head.spriteName = ImageName.ImageName_HeadIcon + (((PlayerController3)lManager.GetPlayerControl()[info.id]).GetPlayerInfo().h+1);

            if (sort > 0)
            {
                label_sort.text = sort.ToString();
            }
            label_name.text = info.name;


        // Only the local player's row gets the slider and label; other rows return before
        // UpdateShowExp in MutiPlayUpdate.
        if (info.id == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
        {
            isMyself = true;
            go_myselfBG.SetActive(true);

            myExpSlider = slider;
            myExpLabel = expLabel;
            f_currentExp = i_origExp = cls_PlayerData.GetPlayerData().GetMyAnimal().exp - info.exp;
            if (GetCurrentLV(cls_PlayerData.GetPlayerData().GetMyAnimal().exp) != GetCurrentLV(f_currentExp))
            {
                Invoke("ShowLevelUp", 1f);
                isLevelUp = true;
            }
            ShowExp();
        }
        }

    private void ShowLevelUp()
    {
        go_LevelUp.SetActive(true);
    }

    /// <summary>
    /// Non-negative exp yields at least 1, since 0 is not below the first threshold but is below
    /// the second; exp at or past the last threshold gets the last index.
    /// </summary>
    private int GetCurrentLV(float exp)
    {
        int lv = 0;

        for (int i = 0; i < EXP_INTERVAL.Length; i++)
        {
            lv = i;
            if (exp < EXP_INTERVAL[i])
            {
                return lv;
            }
        }
        return lv;
    }
    //显示经验
    private void ShowExp()
    {
        // f_currentExp must be non-negative so the level is at least 1 and index lv-1 exists.
        // Example: 100 exp is level 2, span 150-40=110, slider 60/110≈0.55, label "60/110".
        i_origLv = GetCurrentLV(f_currentExp);
        i_ToNextExp = EXP_INTERVAL[i_origLv] - EXP_INTERVAL[i_origLv - 1];
        myExpSlider.sliderValue = (f_currentExp - EXP_INTERVAL[i_origLv - 1]) / i_ToNextExp;
        myExpLabel.text = (int)f_currentExp - EXP_INTERVAL[i_origLv - 1] + "/" + i_ToNextExp;
    }
    //更新经验值条
    private void UpdateShowExp()
    {
        // Mathf.Lerp clamps the weight, giving the current total at 0 and f_currentExp at 1.
        // Feeding the result back each frame makes the bar ease in rather than move linearly, and
        // ShowExp recomputes the level so the bar restarts at each level bound.
        f_currentExp = Mathf.Lerp(cls_PlayerData.GetPlayerData().GetMyAnimal().exp, f_currentExp, f_ShowExpTime);
        ShowExp();
    }

    void Update()
    {
        if (b_SinglePlay)
        {
            SinglePlayUpdate();
        }
        else
        {
            MutiPlayUpdate();
        }
    }


    private void SinglePlayUpdate()
    {
        if (f_ShowExpTime > 0)
        {
            f_ShowExpTime -= Time.deltaTime * 0.5f;
        }
        else
        {
            f_ShowExpTime = 0;
        }
        f_currentShowScore = Mathf.Lerp(m_SingleData.s, f_currentShowScore, f_ShowExpTime);
        f_currentShowCoin = Mathf.Lerp(m_SingleData.jb, f_currentShowCoin, f_ShowExpTime);
        f_currentShowExp = Mathf.Lerp(m_SingleData.exp, f_currentShowExp, f_ShowExpTime);

        label_score.text = ((int)f_currentShowScore).ToString();
        label_ex.text = ((int)f_currentShowExp).ToString();
        label_Coin.text = ((int)f_currentShowCoin).ToString();

        UpdateShowExp();
    }

    private void MutiPlayUpdate()
    {
        if (f_ShowExpTime > 0)
        {
            f_ShowExpTime -= Time.deltaTime * 0.5f;
        }
        else
        {
            f_ShowExpTime = 0;
        }
        f_currentShowScore = Mathf.Lerp(info.score, f_currentShowScore, f_ShowExpTime);
        f_currentShowCoin = Mathf.Lerp(info.jb, f_currentShowCoin, f_ShowExpTime);
        f_currentShowExp = Mathf.Lerp(info.exp, f_currentShowExp, f_ShowExpTime);

        label_score.text = ((int)f_currentShowScore).ToString();
        label_ex.text = ((int)f_currentShowExp).ToString();
        label_Coin.text = ((int)f_currentShowCoin).ToString();

        // Prop and panda-gold icons are hidden on every multiplayer row. The coin icon is hidden
        // once the shown coin is exactly 0, as it stays when info.jb is 0, and nothing here shows
        // it again.
        sprite_Prop.gameObject.SetActive(false);
        sprite_PandaGold.gameObject.SetActive(false);

        if (f_currentShowCoin == 0)
        {
            sprte_Coin.gameObject.SetActive(false);
        }
        if (!isMyself)
            return;

        UpdateShowExp();
    }

}
