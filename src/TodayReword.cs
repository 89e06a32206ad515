/*
 * Builds a row of seven reward slots, fills them from a daily-login reward list, and handles
 * claiming today's reward. Awake creates the slots, so ShowTodayReword must run afterwards.
 * ShowTodayReword puts a model and a count label in each slot, marks today's slot with effects,
 * and records its index in todayGetID and its hidden claim effect in go_GetEffect.
 * CallBackGetTodayReword uses both of these: it shows the effect, sends the claim request once,
 * and then ShowGetConfirm replaces this panel with a confirm dialog that holds a copy of today's
 * slot.
 */
using UnityEngine;
using System.Collections;

public class TodayReword : MonoBehaviour
{
    public GameObject rewordPointGroup;
    public GameObject[] rewordPoints;
    /// <summary>
    /// Set on the first claim so that later calls neither resend the request nor schedule a second
    /// confirm dialog.
    /// </summary>
    private bool b_GetReward;

    /// <summary>
    /// Created inactive on today's slot by ShowTodayReword and turned on when the reward is
    /// claimed; it stays null if no slot matched cDays.
    /// </summary>
    private GameObject go_GetEffect;
    /// <summary>
    /// Index of today's slot, taken from cDays - 1; it stays 0 if no slot matched.
    /// </summary>
    private int todayGetID;

    void Awake()
    {
        IntialRewordPoint();
    }

    private void IntialRewordPoint()
    {
        int rewordPointSpaceWidth = 135;
        // With a spacing of 135 the slots sit at x = -405, -270, -135, 0, 135, 270, 405, so slot 3
        // is centred on the group.
        int startPosX = -rewordPointSpaceWidth * 3;
        // This replaces any array assigned in the inspector. ShowTodayReword indexes it by reward
        // position, so it expects at most seven rewards.
        rewordPoints = new GameObject[7];
        for (int i = 0; i < rewordPoints.Length; i++)
        {
            GameObject rewordPoint = GameObject.Instantiate(Resources.Load("Prefabs/Reword/RewordPoint")) as GameObject;
            rewordPoints[i] = rewordPoint;
            rewordPoint.transform.parent = rewordPointGroup.transform;
            rewordPoint.transform.localPosition = new Vector3(startPosX + rewordPointSpaceWidth * i, 0, 0);
            rewordPoint.transform.localScale = new Vector3(80f, 80f, 80f);
        }

    }

    private void CallBackGetTodayReword()
    {
        if (!b_GetReward)
        {
            // Unity's bool conversion treats a destroyed or never-created effect as false.
            if (go_GetEffect)
                go_GetEffect.SetActive(true);
            b_GetReward = true;
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageGetTodayReword();
            UICamera.ReturnBackUICameraEX();
            // The confirm dialog opens 0.1 seconds after the request is sent and the camera is
            // switched back.
            Invoke("ShowGetConfirm", 0.1f);
        }
    }

    private void ShowGetConfirm()
    {
        // Unity destroys the object at the end of the frame, so the rest of this method can still
        // read rewordPoints. Cloning today's slot also copies its model, label and effects.
        Destroy(gameObject);
        GameObject bottle = GameObject.Instantiate(rewordPoints[todayGetID]) as GameObject;
        GameObject go_Confirm = GameObject.Instantiate(Resources.Load("Prefabs/UI/UI_TodayRewordConfirm")) as GameObject;
        // The copy is placed under the confirm dialog's product anchor and reset to its origin at
        // unit scale.
        bottle.transform.parent = go_Confirm.GetComponent<UI_TodayRewordConfirm>().m_productPos.transform;
        bottle.transform.localPosition = Vector3.zero;
        bottle.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// A slot shows an item if the reward has one, otherwise coins, otherwise experience. If the
    /// shop prop table is null or empty, this logs a message and returns, and every slot stays
    /// blank.
    /// </summary>
    public void ShowTodayReword(AnimalDailyActive animalDailyActive)
    {
        UICamera.SetEnableCameraByTag("Camera_Reword");
        Hashtable dir_PropList = ShopUI.GetShopPropHashTable();
        if (dir_PropList == null || dir_PropList.Count <= 0) 
        {
            Debug.Log("显示每日登录读取道具列表失败");
            return;
        }
        //显示每日登录奖励
        //奖励列表显示优先级：1.物品（有物品显示物品）2.金币3.经验
        for (int i = 0; i < animalDailyActive.rList.Count; i++)
        {
            GameObject propModel = null;
            string propLabel = string.Empty;
            if (animalDailyActive.rList[i].missionPropAward != null && animalDailyActive.rList[i].missionPropAward.Count > 0)
            {
                // If the shop table has no entry for the item, a message is logged and the slot
                // gets no model and an empty label.
                if (dir_PropList.Contains(animalDailyActive.rList[i].missionPropAward[0].propId))
                {
                    MSG_Commodity prop = dir_PropList[animalDailyActive.rList[i].missionPropAward[0].propId] as MSG_Commodity;
                    // ShowModel returns null for fish, emote and unknown show types, or when the
                    // prefab is missing, so the model is only placed when one was built.
                    propModel = ShowModel(prop);
                    if (propModel != null)
                    {
                        propModel.transform.parent = rewordPoints[i].transform;
                        propModel.transform.localScale = Vector3.one;
                        propModel.transform.localPosition = Vector3.zero;
                    }
                    // The label reads as the amount followed by "X", for example 3 items give
                    // "3X".
                    propLabel = animalDailyActive.rList[i].missionPropAward[0].propNum + "X";
                }
                else Debug.Log("显示每日登录道具列表中没有有这个道具");
            }
            else if (animalDailyActive.rList[i].jb > 0)
            {
                propModel = (GameObject.Instantiate(Resources.Load("Prefabs/Reword/RewordCoin")) as GameObject);
                propModel.transform.parent = rewordPoints[i].transform;
                propModel.transform.localPosition = Vector3.zero;
                propModel.transform.localScale = Vector3.one;
                propLabel = animalDailyActive.rList[i].jb + "X";
            }
            else if (animalDailyActive.rList[i].exp > 0)
            {
                propModel = (GameObject.Instantiate(Resources.Load("Prefabs/Reword/RewordEXP")) as GameObject);
                propModel.transform.parent = rewordPoints[i].transform;
                propModel.transform.localPosition = Vector3.zero;
                propModel.transform.localScale = Vector3.one;
                propLabel = animalDailyActive.rList[i].exp + "X";
            }
            // cDays is counted from 1, so cDays = 3 marks the slot at index 2.
            if (i == animalDailyActive.cDays - 1)//记录当前排位并添加发光特效
            {
                todayGetID = i;
                GameObject go = GameObject.Instantiate(Resources.Load("Prefabs/Reword/E_Reward_01")) as GameObject;
                go.transform.parent = rewordPoints[i].transform;
                go.transform.localPosition = new Vector3(0, -0.28f, 0.5f);
                go.transform.localScale = new Vector3(0.0125f, 0.0125f, 0.0125f);

                if (propModel != null)
                {
                    // Makes today's model pulse back and forth between its current scale and 1.1
                    // every half second.
                    TweenScale scale = propModel.AddComponent<TweenScale>();
                    scale.duration = 0.5f;
                    scale.to = new Vector3(1.1f, 1.1f, 1.1f);
                    scale.style = UITweener.Style.PingPong;
                }

                GameObject go2 = GameObject.Instantiate(Resources.Load("Prefabs/Reword/E_Reward_02")) as GameObject;
                go_GetEffect = go2;
                go2.transform.parent = rewordPoints[i].transform;
                go2.transform.localPosition = new Vector3(0, -0.28f, 0.5f);
                go2.transform.localScale = new Vector3(0.0125f, 0.0125f, 0.0125f);
                // The second effect stays hidden until CallBackGetTodayReword turns it on.
                go_GetEffect.SetActive(false);
                
            }
            // Each slot needs a child named "Label". A slot whose reward matched nothing gets an
            // empty string.
            rewordPoints[i].transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = propLabel;
        }
    }

    /// <summary>
    /// Builds a display object for a shop item from its showType. Cards use the prop's sprite name.
    /// Wearables use a prefab chosen by model name, with a texture looked up from pic. It returns
    /// null for fish, emote and unknown types, or when no prefab is found.
    /// </summary>
    private GameObject ShowModel(MSG_Commodity prop)
    {
        Object propModel = null;
        GameObject model = null;
        Object texture = null;
        Vector3 showScale = Vector3.one;
        switch ((enumEquipmentID)prop.showType)
        {
            case enumEquipmentID.prop:
                propModel = Resources.Load("Prefabs/Shop/shopCard");
                if (propModel != null)
                {
                    model = (GameObject)GameObject.Instantiate(propModel);
                    model.GetComponent<UISprite>().spriteName = prop.pic;
                    model.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                    model.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 10));
                    model.transform.localPosition = new Vector3(0, 0, -15f);

                }
                break;
            case enumEquipmentID.fish:
                break;
            case enumEquipmentID.head:
            case enumEquipmentID.nose:
            case enumEquipmentID.mouse:
            case enumEquipmentID.eye:
            case enumEquipmentID.chest:
            case enumEquipmentID.back:
                // For showType 1 a prefab named with the "cap_" prefix is tried first, then the
                // plain model name.
                if (prop.showType == 1)
                {
                    propModel = Resources.Load("Prefabs/Shop/cap_" + prop.model);
                    if (propModel == null) propModel = Resources.Load("Prefabs/Shop/" + prop.model);
                }
                else propModel = Resources.Load("Prefabs/Shop/" + prop.model);
                if (propModel != null)
                {
                    model = (GameObject)GameObject.Instantiate(propModel);
                    texture = Resources.Load("ShopClothes/" + prop.pic);
                    if (texture != null)
                    {
                        // The texture goes on the root renderer, or on the first child's renderer
                        // when the root has none.
                        if (model.renderer != null)
                            model.renderer.material.mainTexture = texture as Texture;
                        else
                            model.transform.GetChild(0).renderer.material.mainTexture = texture as Texture;
                    }
                    model.transform.name = prop.model;

                    // Items with showType 2 are enlarged to scale 4; all others use unit scale.
                    if (prop.showType == 2)
                        showScale = new Vector3(4, 4, 4);
                    model.transform.localScale = showScale;
                    model.transform.localRotation = Quaternion.Euler(new Vector3(270, 180, 0));
                    model.transform.localPosition = new Vector3(0, 0, -15f);

                }
                break;
            case enumEquipmentID.emote:
                break;
            default:
                break;
        }

        return model;
    }



}
