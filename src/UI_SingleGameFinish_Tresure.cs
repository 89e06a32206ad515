/*
 * Drives the end-of-game treasure screen: three chest models on a rotating group, a count for each
 * chest kind, and opening a chest over the network. ShowLeft and ShowRight start a 120° turn that
 * Update animates, growing the chest coming to the front and shrinking the one leaving.
 * OpenTreasure spends one chest of the front kind, plays it and sends the request, then blocks
 * until ShowTreasure shows the reward. CloseCurrentTreasure resets that chest when the message box
 * closes. Fifteen idle seconds load the Hall scene.
 */
using UnityEngine;

public class UI_SingleGameFinish_Tresure : MonoBehaviour
{
    /// <summary>
    /// Turn speed in degrees per second, so one 120° turn takes one second.
    /// </summary>
    private const float f_RotateSpeed = 120.0f;

    private const float f_RotationAngel = 120.0f;

    /// <summary>
    /// Total scale change over one turn, applied at 50/120 per degree. A full turn adds 50 to the
    /// incoming chest's scale and removes 50 from the outgoing one.
    /// </summary>
    private const float f_Scale = 50.0f;

    /// <summary>
    /// Idle seconds before the Hall loads. ShowLeft, ShowRight, ShowTreasure, OpenTreasure and
    /// CloseCurrentTreasure reset the timer.
    /// </summary>
    private const float f_BackHallTime = 15.0f;

    /// <summary>
    /// Direction of the turn in progress. Only ShowRight sets it, and it is cleared when that turn
    /// ends.
    /// </summary>
    private bool b_RotatingRight = false;

    private float f_CurRotationAngel = 0.0f;

    public GameObject go_TreasureGroup;

    /// <summary>
    /// Chest components found by name under each count label's parent in Start.
    /// </summary>
    private Treasure m_Normal;
    private Treasure m_Good;
    private Treasure m_Legend;

    /// <summary>
    /// Chest counts the player owns. InitTreasurePart fills them and OpenTreasure lowers them.
    /// </summary>
    private int i_NormalNum = 0;
    private int i_GoodNum = 0;
    private int i_LegendNum = 0;

    public UILabel label_NorNum;
    public UILabel label_GoodNum;
    public UILabel label_LegendNum;

    /// <summary>
    /// Labels for counts read from the game logic in Start. They are separate from the owned counts
    /// above.
    /// </summary>
    public UILabel label_CurNormalNum;
    public UILabel label_CurGoodNum;
    public UILabel label_CurLegendNum;

    /// <summary>
    /// True when a chest may be opened. OpenTreasure clears it and ShowTreasure sets it again.
    /// </summary>
    private bool b_Open = true;
    /// <summary>
    /// False while a turn is animating. While false, ShowLeft and ShowRight ignore input and Update
    /// runs the turn.
    /// </summary>
    private bool b_CanRotation = true;

    /// <summary>
    /// Kind of chest at the front: 1 Normal, 2 Good, 3 Legend. It starts at 2.
    /// </summary>
    private int i_CurType = 2;

    private float f_CurBackHallTime = 0.0f;

    // Use this for initialization
    void Start()
    {
        m_Normal = label_NorNum.transform.parent.transform.Find("Pr_Treasure_Normal").GetComponent<Treasure>();
        m_Good = label_GoodNum.transform.parent.transform.Find("Pr_Treasure_Good").GetComponent<Treasure>();
        m_Legend = label_LegendNum.transform.parent.transform.Find("Pr_Treasure_Legend").GetComponent<Treasure>();

        // The game logic is cast to GameLogic_MisteryTreasure2 and read only when one exists.
        if (SingleModeManager.GetThis().GetGameLoginc() != null)
        {
            label_CurNormalNum.text = ((GameLogic_MisteryTreasure2)SingleModeManager.GetThis().GetGameLoginc()).i_NormalTreasureNum.ToString();
            label_CurGoodNum.text = ((GameLogic_MisteryTreasure2)SingleModeManager.GetThis().GetGameLoginc()).i_GoodTreasureNum.ToString();
            label_CurLegendNum.text = ((GameLogic_MisteryTreasure2)SingleModeManager.GetThis().GetGameLoginc()).i_LegendTreasureNum.ToString();
        }
    }

    // Update is called once per frame
    void Update()
    {
        f_CurBackHallTime += Time.deltaTime;
        // Once the idle limit is passed, BackToHall runs on each frame until the scene changes.
        if (f_CurBackHallTime > f_BackHallTime)
        {
            BackToHall();
        }

        if (!b_CanRotation)
        {
            // A right turn rotates the group positively about the up axis. The switch grows the
            // new front chest and shrinks the previous one; e.g. after ShowRight moves from 1 to
            // 2, Good grows and Normal shrinks.
            if (b_RotatingRight)
            {
                f_CurRotationAngel += Time.deltaTime * f_RotateSpeed;
                go_TreasureGroup.transform.Rotate(Vector3.up, Time.deltaTime * f_RotateSpeed);
                switch (i_CurType)
                {
                    case 1:
                        label_NorNum.transform.parent.localScale += Vector3.one * Time.deltaTime * f_RotateSpeed * (f_Scale / f_RotationAngel);
                        label_LegendNum.transform.parent.localScale -= Vector3.one * Time.deltaTime * f_RotateSpeed * (f_Scale / f_RotationAngel);
                        break;
                    case 2:
                        label_GoodNum.transform.parent.localScale += Vector3.one * Time.deltaTime * f_RotateSpeed * (f_Scale / f_RotationAngel);
                        label_NorNum.transform.parent.localScale -= Vector3.one * Time.deltaTime * f_RotateSpeed * (f_Scale / f_RotationAngel);
                        break;
                    case 3:
                        label_LegendNum.transform.parent.localScale += Vector3.one * Time.deltaTime * f_RotateSpeed * (f_Scale / f_RotationAngel);
                        label_GoodNum.transform.parent.localScale -= Vector3.one * Time.deltaTime * f_RotateSpeed * (f_Scale / f_RotationAngel);
                        break;
                    default:
                        break;

                }
                // The last frame usually overshoots 120°, so this step rotates back by the excess
                // and undoes the extra scale. E.g. reaching 123° rotates by -3 and takes 3 ×
                // 50/120 = 1.25 off the growing chest, giving it back to the shrinking one.
                if (f_CurRotationAngel >= f_RotationAngel)
                {
                    go_TreasureGroup.transform.Rotate(Vector3.up, f_RotationAngel - f_CurRotationAngel);
                    switch (i_CurType)
                    {
                        case 1:
                            label_NorNum.transform.parent.localScale += Vector3.one * (f_RotationAngel - f_CurRotationAngel) * (f_Scale / f_RotationAngel);
                            label_LegendNum.transform.parent.localScale -= Vector3.one * (f_RotationAngel - f_CurRotationAngel) * (f_Scale / f_RotationAngel);
                            break;
                        case 2:
                            label_GoodNum.transform.parent.localScale += Vector3.one * (f_RotationAngel - f_CurRotationAngel) * (f_Scale / f_RotationAngel);
                            label_NorNum.transform.parent.localScale -= Vector3.one * (f_RotationAngel - f_CurRotationAngel) * (f_Scale / f_RotationAngel);
                            break;
                        case 3:
                            label_LegendNum.transform.parent.localScale += Vector3.one * (f_RotationAngel - f_CurRotationAngel) * (f_Scale / f_RotationAngel);
                            label_GoodNum.transform.parent.localScale -= Vector3.one * (f_RotationAngel - f_CurRotationAngel) * (f_Scale / f_RotationAngel);
                            break;
                        default:
                            break;
                    }
                    f_CurRotationAngel = 0.0f;
                    // Clearing the flag makes a left turn the default for the next turn.
                    b_RotatingRight = false;
                    b_CanRotation = true;
                }
            }
            else
            {
                // A left turn runs the same sweep in the negative direction. E.g. after ShowLeft
                // moves from 2 to 1, Normal grows and Good shrinks.
                f_CurRotationAngel += Time.deltaTime * f_RotateSpeed;
                go_TreasureGroup.transform.Rotate(Vector3.up, -Time.deltaTime * f_RotateSpeed);
                switch (i_CurType)
                {
                    case 1:
                        label_NorNum.transform.parent.localScale += Vector3.one * Time.deltaTime * f_RotateSpeed * (f_Scale / f_RotationAngel);
                        label_GoodNum.transform.parent.localScale -= Vector3.one * Time.deltaTime * f_RotateSpeed * (f_Scale / f_RotationAngel);
                        break;
                    case 2:
                        label_GoodNum.transform.parent.localScale += Vector3.one * Time.deltaTime * f_RotateSpeed * (f_Scale / f_RotationAngel);
                        label_LegendNum.transform.parent.localScale -= Vector3.one * Time.deltaTime * f_RotateSpeed * (f_Scale / f_RotationAngel);
                        break;
                    case 3:
                        label_LegendNum.transform.parent.localScale += Vector3.one * Time.deltaTime * f_RotateSpeed * (f_Scale / f_RotationAngel);
                        label_NorNum.transform.parent.localScale -= Vector3.one * Time.deltaTime * f_RotateSpeed * (f_Scale / f_RotationAngel);
                        break;
                    default:
                        break;
                }
                if (f_CurRotationAngel >= f_RotationAngel)
                {
                    // The turn was negative, so the overshoot is undone in the positive direction.
                    go_TreasureGroup.transform.Rotate(Vector3.up, -f_RotationAngel + f_CurRotationAngel);
                    switch (i_CurType)
                    {
                        case 1:
                            label_NorNum.transform.parent.localScale += Vector3.one * (f_RotationAngel - f_CurRotationAngel) * (f_Scale / f_RotationAngel);
                            label_GoodNum.transform.parent.localScale -= Vector3.one * (f_RotationAngel - f_CurRotationAngel) * (f_Scale / f_RotationAngel);
                            break;
                        case 2:
                            label_GoodNum.transform.parent.localScale += Vector3.one * (f_RotationAngel - f_CurRotationAngel) * (f_Scale / f_RotationAngel);
                            label_LegendNum.transform.parent.localScale -= Vector3.one * (f_RotationAngel - f_CurRotationAngel) * (f_Scale / f_RotationAngel);
                            break;
                        case 3:
                            label_LegendNum.transform.parent.localScale += Vector3.one * (f_RotationAngel - f_CurRotationAngel) * (f_Scale / f_RotationAngel);
                            label_NorNum.transform.parent.localScale -= Vector3.one * (f_RotationAngel - f_CurRotationAngel) * (f_Scale / f_RotationAngel);
                            break;
                        default:
                            break;
                    }
                    f_CurRotationAngel = 0.0f;
                    b_CanRotation = true;
                }
            }
        }
    }

    /// <summary>
    /// Takes the owned counts from the box info (norN, uncN, legN for Normal, Good, Legend) and
    /// updates the labels.
    /// </summary>
    public void InitTreasurePart(AnimalTreasureBox info)
    {
        i_NormalNum = info.norN;
        i_GoodNum = info.uncN;
        i_LegendNum = info.legN;

        ReflashTreasureNum();
    }

    public void ReflashTreasureNum()
    {
        label_NorNum.text = i_NormalNum.ToString();
        label_LegendNum.text = i_LegendNum.ToString();
        label_GoodNum.text = i_GoodNum.ToString();
    }

    /// <summary>
    /// Starts a left turn only when no turn is running. The front kind steps down and wraps from 1
    /// to 3.
    /// </summary>
    public void ShowLeft()
    {
        f_CurBackHallTime = 0.0f;
        if (b_CanRotation)
        {
            b_CanRotation = false;
            i_CurType--;
            if (i_CurType < 1)
            {
                i_CurType = 3;
            }
        }
    }

    /// <summary>
    /// Starts a right turn only when no turn is running. The front kind steps up and wraps from 3
    /// to 1.
    /// </summary>
    public void ShowRight()
    {
        f_CurBackHallTime = 0.0f;
        if (b_CanRotation)
        {
            b_CanRotation = false;
            b_RotatingRight = true;
            i_CurType++;
            if (i_CurType > 3)
            {
                i_CurType = 1;
            }
        }
    }

    /// <summary>
    /// Turns award code i into a reward description and shows it in a system message box, then
    /// allows opening again. Codes not listed leave the description empty, but the box still
    /// appears.
    /// </summary>
    public void ShowTreasure(int i)
    {
        f_CurBackHallTime = 0.0f;

        string s = string.Empty;
        switch ((TreasureAwardType)i)
        {
            case TreasureAwardType.金币_2:
                s = "2个金币";
                break;
            case TreasureAwardType.金币_5:
                s = "5个金币";
                break;
            case TreasureAwardType.金币_10:
                s = "10个金币";
                break;
            case TreasureAwardType.金币_20:
                s = "20个金币";
                break;
            case TreasureAwardType.金币_30:
                s = "30个金币";
                break;
            case TreasureAwardType.金币_50:
                s = "50个金币";
                break;
            case TreasureAwardType.金币_100:
                s = "100个金币";
                break;
            case TreasureAwardType.金币_500:
                s = "500个金币";
                break;
            case TreasureAwardType.经验_2:
                s = "2经验值";
                break;
            case TreasureAwardType.经验_5:
                s = "5经验值";
                break;
            case TreasureAwardType.经验_10:
                s = "10经验值";
                break;
            case TreasureAwardType.经验_20:
                s = "20经验值";
                break;
            case TreasureAwardType.经验_30:
                s = "30经验值";
                break;
            case TreasureAwardType.经验_50:
                s = "50经验值";
                break;
            case TreasureAwardType.经验_100:
                s = "100经验值";
                break;
            case TreasureAwardType.经验_500:
                s = "500经验值";
                break;
            case TreasureAwardType.喇叭_1:
                s = "1个喇叭";
                break;
            case TreasureAwardType.复活卡_1:
                s = "1张复活卡";
                break;
            case TreasureAwardType.熊猫钥匙_1:
                s = "1个熊猫钥匙";
                break;
            case TreasureAwardType.金币加成10_包周卡:
                s = "1张10%金币加成卡(7天)";
                break;
            case TreasureAwardType.金币加成5_包周卡:
                s = "1张5%金币加成卡(7天)";
                break;
            case TreasureAwardType.经验加成10_包周卡:
                s = "1张10%经验加成卡(7天)";
                break;
            case TreasureAwardType.经验加成5_包周卡:
                s = "1张5%经验加成卡(7天)";
                break;
            case TreasureAwardType.无属性服装_1:
                s = "恭喜获得一件装备，请到大厅商场查看您的包囊。";
                break;
            default:
                break;
        }

        Debug.Log("treasure: "+i);
        GameObject go_Mention = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox"));
        // Passing this object with "CloseCurrentTreasure" makes the box send that message here
        // when it closes.
        go_Mention.GetComponent<UI_SystemMessgeBox>().SetMessageBox("宝箱奖励", s, this.gameObject, "CloseCurrentTreasure");
        b_Open = true;
    }

    /// <summary>
    /// Opens one chest of the front kind only while opening is allowed. With none left, it shows a
    /// notice and returns with no state change. Otherwise it lowers the count, refreshes the
    /// labels, starts "Take 001" and the particles, sends the kind to the server and blocks further
    /// opens.
    /// </summary>
    public void OpenTreasure()
    {
        f_CurBackHallTime = 0.0f;
        if (b_Open)
        {
            switch (i_CurType)
            {
                case 1:
                    if (i_NormalNum <= 0)
                    {
                        GameObject go_Mention_123 = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox"));
                        // The empty target and method give this notice no callback.
                        go_Mention_123.GetComponent<UI_SystemMessgeBox>().SetMessageBox("系统提示", "该宝箱剩余个数不足", string.Empty, string.Empty);
                        return;
                    }
                    else
                    {
                        i_NormalNum--;
                    }
                    break;
                case 2:
                    if (i_GoodNum <= 0)
                    {
                        GameObject go_Mention_123 = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox"));
                        go_Mention_123.GetComponent<UI_SystemMessgeBox>().SetMessageBox("系统提示", "该宝箱剩余个数不足", string.Empty, string.Empty);
                        return;
                    }
                    else
                    {
                        i_GoodNum--;
                    }
                    break;
                case 3:
                    if (i_LegendNum <= 0)
                    {
                        GameObject go_Mention_123 = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox"));
                        go_Mention_123.GetComponent<UI_SystemMessgeBox>().SetMessageBox("系统提示", "该宝箱剩余个数不足", string.Empty, string.Empty);
                        return;
                    }
                    else
                    {
                        i_LegendNum--;
                    }
                    break;
            }

            ReflashTreasureNum();

            // The count is taken before the animation starts, so the labels already show the
            // lowered number while the chest opens.
            switch (i_CurType)
            {
                case 1:
                    m_Normal.cur_Animation.Play();
                    m_Normal.cur_Animation["Take 001"].speed = 1;
                    m_Normal.go_Particle.SetActive(true);
                    break;
                case 2:
                    m_Good.cur_Animation.Play();
                    m_Good.cur_Animation["Take 001"].speed = 1;
                    m_Good.go_Particle.SetActive(true);
                    break;
                case 3:
                    m_Legend.cur_Animation.Play();
                    m_Legend.cur_Animation["Take 001"].speed = 1;
                    m_Legend.go_Particle.SetActive(true);
                    break;
            }

            // Sends the kind number, 1 to 3, as the chest to open.
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageOpenTreasure(i_CurType);
            // Opening stays blocked until ShowTreasure runs.
            b_Open = false;
        }
    }

    /// <summary>
    /// Puts the front chest back into a closed pose and hides its particles. It acts on the kind
    /// that is at the front when it is called.
    /// </summary>
    public void CloseCurrentTreasure()
    {
        f_CurBackHallTime = 0.0f;

        switch (i_CurType)
        {
            case 1:
                m_Normal.cur_Animation.Play();
                // Playing the clip and then freezing it at 0.02 s with speed 0 holds the pose near
                // the start of the opening clip.
                m_Normal.cur_Animation["Take 001"].time = 0.02f;
                m_Normal.cur_Animation["Take 001"].speed = 0;
                m_Normal.go_Particle.SetActive(false);
                break;
            case 2:
                m_Good.cur_Animation.Play();
                m_Good.cur_Animation["Take 001"].time = 0.02f;
                m_Good.cur_Animation["Take 001"].speed = 0;
                m_Good.go_Particle.SetActive(false);
                break;
            case 3:
                m_Legend.cur_Animation.Play();
                m_Legend.cur_Animation["Take 001"].time = 0.02f;
                m_Legend.cur_Animation["Take 001"].speed = 0;
                m_Legend.go_Particle.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Loads the "Hall" scene.
    /// </summary>
    public void BackToHall()
    {
        Application.LoadLevel("Hall");
    }
}
