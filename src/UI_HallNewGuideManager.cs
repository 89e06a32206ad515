/*
 * Drives a step-by-step tutorial for new players across the hall, single-play and shop screens by
 * turning a stored step number into one visible action. ShowStep casts the number to
 * enum_NewGuideStep, runs the matching Step method and then adds one to
 * GlobalController.m_CurrentGameSettings.i_NewGuideStep, so callers are expected to pass the
 * currently stored step. Most steps load a hint prefab from Resources and attach it under an
 * anchor. Later steps remove the hint left by the step before, found either by its '(Clone)' name
 * or by a name set when it was created. A few steps instead change scenes or send single-game
 * requests through cls_SmartFoxNetwork, and selected steps persist settings with
 * GlobalController.SaveSettings.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////////////////////
//                            hall 界面    ---------------------        
//                          新手教学 流程  ---------------------         
/// 游戏主要流程如下
/// 
///【开始游戏】按钮 游戏选择界面，
/// -------------->【	游戏选择界面中的 开始游戏按钮】进入游戏说明（章节模式）
/// -------》游戏说明（章节模式        选择章节）
/// -------》游戏开始【开始游戏 界面】（有创建房间 创建多人房间）-----------》单人模式
public class UI_HallNewGuideManager : MonoBehaviour {

    /// <summary>
    /// Default parent for hint panels. Several steps instead look up anchors in other UI roots by
    /// scene path, and later steps find earlier hints under this transform by name.
    /// </summary>
    public GameObject go_Anchor;        // 大厅锚点，放置提示内容
    /// <summary>
    /// Step_FirstInHall hides this button and the Ranking, Setting and Mall buttons. Later steps
    /// switch Mission, Mall and Ranking back on, each only when it is still inactive.
    /// </summary>
    public GameObject button_Mission;   // 开始任务按钮 ，第一次被隐藏
    public GameObject button_Ranking;  // 排名按钮，第一次被隐藏
    public GameObject button_Setting;   // 设置按钮
    public GameObject button_Mall;      // 商场按钮，第一次被隐藏
    /// <summary>
    /// Entry point for one tutorial step. _step is cast straight to enum_NewGuideStep, so any int
    /// is accepted. A value with no matching case runs nothing but still advances the stored step.
    /// Step_ArrowPointToDieDieLeIcon has no case in this switch.
    /// </summary>
    public void ShowStep(int _step) 
    {

        switch ((enum_NewGuideStep)_step) {
            case enum_NewGuideStep.玩家首次进入大厅:
                Step_FirstInHall();
                break;
            case enum_NewGuideStep.大厅提示取消加箭头指示:
                Step_FirstIndicatePlayGameButton();
                break;
            case enum_NewGuideStep.玩家首次点开开始游戏按钮加箭头指示:
                Step_FirstlyPressPlayGameButton();
                break;

            //================== 进入游戏中。。。
            case enum_NewGuideStep.让玩家进入操作引导:
                Step_FirstInCollectCoinAndToLevel1();
                break;
            case enum_NewGuideStep.显示让玩家切换摇杆操作的说明:
                FirstlyInOptionSettingToChangeControlWay();
                break;
            case enum_NewGuideStep.箭头指示点击设置按钮:
                ArrowToPointAtSettingButton();
                break;
            case enum_NewGuideStep.玩家首次在设置面板选体感:
                FristlyChangeControlWay();
                break;

            //============  操作设置完成
            case enum_NewGuideStep.玩家选择完体感:
                Step_SelectDoneControlWay();
                break;
            case enum_NewGuideStep.界面信息让玩家知道要跳吃金币关卡:
                Step_InfoToJumpInCollectCoinLevel();
                break;
            //battle01
            case enum_NewGuideStep.进入吃金币的游戏关卡:
                Step_JoinInCollectCoin();
                break;
            case enum_NewGuideStep.游戏剩余时间指示:
                Step_ShowTimeLeftInfo();
                break;
            case enum_NewGuideStep.游戏公告提示栏指示:
                Step_ShowAnnouncementInfo();
                break;
            case enum_NewGuideStep.游戏道具说明基础指示:
                Step_ShowPropsInfo();
                // Save point at the end of the in-game skills block. It runs before the shared
                // increment at the bottom, while i_NewGuideStep still holds the value from before
                // this step.
                GlobalController.SaveSettings();
                break;
            //==============  操作技巧结束
     
    
            //==============  回到大厅 单人关卡，显示大厅
            case enum_NewGuideStep.玩家主动第一次进入大厅显示任务按钮:
                Step_ShowMissionButton();
                // Another save point, again taken before the step counter is advanced.
                GlobalController.SaveSettings();
                break;
            case enum_NewGuideStep.强制玩家点击开始章节任务按钮:
                Step_ForcePlayerOpenChapater();
                break;
    
            //==============  进入游戏，解锁新关卡
            case enum_NewGuideStep.提示可以解锁多人模式:
                Step_FirstShowNextMode();
                break;
            case enum_NewGuideStep.关闭第一次解锁模式提示:
                Step_CloseNewModeInfo();
                break;
            // 引导到 叠汉堡
            case enum_NewGuideStep.进入叠汉堡模式先进入平衡操作教学:
                Step_FirstlyInStackFoodToLevel2();
                break;
            case enum_NewGuideStep.平衡教学说明:
                Step_BalanceBeginInfo();
                break;
            case enum_NewGuideStep.平衡教学结束将跳叠食物:
                Step_BalanceFinishToStackFood();
                break;
            case enum_NewGuideStep.进入叠食物游戏关卡:
                Step_JoinInStackFood();
                // Saves after the stack-food entry request has been sent, and before the counter
                // moves on.
                GlobalController.SaveSettings();
                break;
            //==========让玩家去取吧叠叠乐 奖励
            case enum_NewGuideStep.提示获得叠叠乐奖励:
                Step_ShowPlayerGetDieDieLeFristReward();
                break;
            case enum_NewGuideStep.强制返回箭头的指示:
                Step_ArrowToReturnAfterDieDieLe();
                break;
    
            // ======= show商场
            case enum_NewGuideStep.显示商城:
                Step_ShowShop();
                break;
            case enum_NewGuideStep.箭头指向商场:
                Step_ArrowToShop();
                break;
            case enum_NewGuideStep.箭头指向所要购买的物品:
                Step_ArrowToShopGood();
                break;
            case enum_NewGuideStep.箭头指向购买确认按钮:
                Step_ArrowToShopComfrim();
                break;
            case enum_NewGuideStep.购买成功去游戏提示:
                Step_ShowPurchaseSucess();
                // Saves once the purchase message box is up, before the counter moves on.
                GlobalController.SaveSettings();
                break;
    
            //============  进入游戏 show 大厅界面
            case enum_NewGuideStep.显示大厅:
                Step_ShowHallButton();
                break;
            case enum_NewGuideStep.显示聊天窗口:
                Step_ShowChatButton();
                break;
            case enum_NewGuideStep.显示排名信息:
                Step_ShowRankingButton();
                // Clearing b_NewPlayerMention before saving persists the flag as off. The same
                // pair of lines closes the room-creation block and the friend block below.
                GlobalController.m_CurrentGameSettings.b_NewPlayerMention = false;
                GlobalController.SaveSettings();
                break;
    
            //============ 强制玩家进入大厅屋子
            case enum_NewGuideStep.强制玩家点击房间大厅:
                Step_ForcePlayerClickHallRoom();
                break;
            case enum_NewGuideStep.强制玩家点击创建房间:
                Step_ForcePlayerClickCreateRoom();
                break;
            case enum_NewGuideStep.强制玩家点击创建按钮:
                Step_ForcePlayerComfirmCreateRoom();
                break;
            // 玩家自组队多人模式
            case enum_NewGuideStep.显示玩家创建房间成功:
                Step_ShowPlayerCreateRoomSuccess();
                // Same flag-off-and-save pair as after the ranking step, here after the
                // room-created message box is shown.
                GlobalController.m_CurrentGameSettings.b_NewPlayerMention = false;
                GlobalController.SaveSettings();
                break;
    
            // 强制玩家加好友
            case enum_NewGuideStep.强制玩家点进聊天面板:
                Step_ForcePlayerInChat();
                break;
            case enum_NewGuideStep.强制玩家点击好友:
                Step_ForcePlayerInFriend();
                break;
            case enum_NewGuideStep.强制玩家点击添加好友面板:
                Step_ForcePlayerInAddFriend();
                break;
            case enum_NewGuideStep.强制玩家点击第一个好友:
                Step_ForcePlayerClickAFriend();
                break;
            case enum_NewGuideStep.强制玩家添加好友:
                Step_ForcePlayerAddFriend();
                break;
            case enum_NewGuideStep.添加好友成功:
                Step_AddFriendSucess();
                // Last case of the switch. After the friend tutorial the flag is cleared and
                // saved, and the counter still advances past this step.
                GlobalController.m_CurrentGameSettings.b_NewPlayerMention = false;
                GlobalController.SaveSettings();
                break;
            //=============     done
              }
          // Runs after every call, whether or not a case matched. It adds one to the stored value
          // instead of setting it from _step. For example, if i_NewGuideStep is 5 and ShowStep(9)
          // is called, the counter becomes 6, so the two stay in line only when callers pass the
          // stored value. Because it comes after the switch, it also follows the scene loads
          // requested in the Level_1 and Level_2 steps.
          GlobalController.m_CurrentGameSettings.i_NewGuideStep += 1;
      }

    // Step 0 玩家首次进入大厅 隐藏按钮
    public void Step_FirstInHall() 
    {
        // Each button is switched off only if it is currently active, so buttons that are already
        // hidden are left as they are.
        if (button_Mission.activeSelf) 
        {
            button_Mission.SetActive(false);
        }
        if (button_Ranking.activeSelf) 
        {
            button_Ranking.SetActive(false);
        }
        if (button_Setting.activeSelf) {
            button_Setting.SetActive(false);
        }
        if (button_Mall.activeSelf) {
            button_Mall.SetActive(false);
        }
        // Hint panels are created from Resources by path and parented to go_Anchor. The new object
        // carries the '(Clone)' suffix in its name, which is how later steps find some of these
        // panels again.
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep0")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        // Assigning transform.parent keeps the world transform, so local position and scale are
        // reset to put the panel at the anchor's origin at unit size. Every panel step below
        // repeats this pattern.
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
    // Step 1 玩家第一次点击开始在原位置给指示按钮
    public void Step_FirstIndicatePlayGameButton() 
    {
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep1")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }


    // Step 2 【开始游戏】 玩家第一次点开开始游戏按钮，屏蔽创建房间，显示箭头始终指向游戏按钮
    public void Step_FirstlyPressPlayGameButton() {
        // This hint goes under the GameBegin screen's own Camera/Anchor rather than under
        // go_Anchor. When that child is missing nothing is shown, but ShowStep still advances the
        // step.
        Transform tr_anchor = HallManager.shareInstance.m_GameBegin.transform.Find("Camera/Anchor");
        if (tr_anchor) {
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep2")) as GameObject;
            go.transform.parent = tr_anchor.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
    }



    // Step 3   进入讲解吃金币的关卡
    public void Step_FirstInCollectCoinAndToLevel1() {
        // 设定 3d camera  = false， 防止 箭头切换画面会有 黑屏
        UICamera.ResetEnableCamera();
        // Forces control type 1 before the tutorial level starts. Step_JoinInCollectCoin sets the
        // same value again before entering the coin game.
        GlobalController.m_CurrentGameSettings.i_ControlType = 1;
        // The level name is recorded first, so it is already set when the SinglePlay scene is
        // loaded on the next line. Step_FirstlyInStackFoodToLevel2 does the same with Level_2.
        GlobalController.GetThis().SetLoadLevelName("Level_1");
        Application.LoadLevel("SinglePlay");
    }



    // Step 4 玩家完成第一个关卡，告诉他们可以在操作设置中选择 摇杆 -加进度阻止跳转
    public void FirstlyInOptionSettingToChangeControlWay() {
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep4")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        // Unlike the neighbouring panel steps, this one saves settings itself, before ShowStep's
        // increment.
        GlobalController.SaveSettings();
    }

    // Step 5 指向设置按钮
    public void ArrowToPointAtSettingButton() {
        // FristlyChangeControlWay later removes this arrow by its '(Clone)' name under
        // UI_GamePlaying/Camera/Anchor.
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_ArrowPointAtSettingButton")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    // Step 6 玩家在 设置中选择 摇杆
    public void FristlyChangeControlWay() {
        // 可能是由于 SimpleTouch 按钮关系 任君选择按钮会出现问题，临时删除箭头
        if (GameObject.Find("UI_GamePlaying/Camera/Anchor/Panel_ArrowPointAtSettingButton(Clone)")) {
            // The arrow from ArrowToPointAtSettingButton is removed before the control-choice
            // panel is added. The lookup uses its full scene path, so an arrow under any other
            // parent stays on screen.
            Destroy(GameObject.Find("UI_GamePlaying/Camera/Anchor/Panel_ArrowPointAtSettingButton(Clone)"));
        }
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_SelectControlWay")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

    }

    // Step 7 摇杆选择回来了，告诉他变更过来了哦
    public void Step_SelectDoneControlWay() {
        // Removes the control-choice panel from the previous step, found as a direct child of
        // go_Anchor by its '(Clone)' name, before the confirmation is shown.
        if (go_Anchor.transform.Find("Panel_NewGuideStep_SelectControlWay(Clone)")) {
            Destroy(go_Anchor.transform.Find("Panel_NewGuideStep_SelectControlWay(Clone)").gameObject);
        }
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_DoneControlWay")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
    // Step 8 指引 说明 吃金币 目标为多金币+ 玩家
    public void Step_InfoToJumpInCollectCoinLevel() {
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep6")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    // Step 9
    public void  Step_JoinInCollectCoin() {
        // Control type is set to 1 again, then a single-game entry request with argument 4 is
        // sent. Step_JoinInStackFood sends the same request with 5. No panel is created here.
        GlobalController.m_CurrentGameSettings.i_ControlType = 1;
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEnterSingleGame(4);
    }

    // Step 10
    public void  Step_ShowTimeLeftInfo() {

        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_Time")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        //因为时间出现在通知一起，为了通知效果，暂时将 转点通知隐藏
        if (SingleModeManager.GetThis().m_UI.m_AnnouncementPanel.activeSelf) {
            SingleModeManager.GetThis().m_UI.m_AnnouncementPanel.SetActive(false);
        }

        // 为了防止 退出后游览暂停 
        HallManager.i_HallGameMode = 0;
    }

    // Step 11
    public void  Step_ShowAnnouncementInfo() {

        // After adding the hint, this step sends one fixed announcement through the same
        // single-mode UI whose panel Step_ShowTimeLeftInfo hid.
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_GongGao")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        //主动发送一次 公告
        SingleModeManager.GetThis().m_UI.Show_Announcement("系统提示：规定时间内采集越多的金币积分越高");
    }

    // Step 12
    public void  Step_ShowPropsInfo() {
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_Prop")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    // Step 13
    public void Step_FirstShowNextMode() {
        // Uses the same GameBegin anchor as Step_FirstlyPressPlayGameButton and is skipped without
        // notice when that anchor is not found.
        Transform tr_anchor = HallManager.shareInstance.m_GameBegin.transform.Find("Camera/Anchor");
        if (tr_anchor) {
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep8")) as GameObject;
            go.transform.parent = tr_anchor.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
    }

    // Step 14
    public void  Step_CloseNewModeInfo() {
        // 防止多次显示提示 退出 并删除不需要的提示
        if (GameObject.Find("UI_Hall_GameBegin/Camera/Anchor/Panel_NewGuideStep9(Clone)")) {
            // Any existing Step9 panel and DieDieLe arrow are destroyed first, so repeated calls
            // replace the panel instead of stacking copies. GameObject.Find returns a single
            // match, so at most one earlier copy of each is removed per call.
            Destroy(GameObject.Find("UI_Hall_GameBegin/Camera/Anchor/Panel_NewGuideStep9(Clone)"));
        }
        if (GameObject.Find("UI_Hall_GameBegin/Camera/Anchor/Panel_ArrowPointToDieDieLe(Clone)")) {
            Destroy(GameObject.Find("UI_Hall_GameBegin/Camera/Anchor/Panel_ArrowPointToDieDieLe(Clone)"));
        }
        Transform tr_anchor = HallManager.shareInstance.m_GameBegin.transform.Find("Camera/Anchor");
        if (tr_anchor) {
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep9")) as GameObject;
            go.transform.parent = tr_anchor.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
    }

    // Step 15  重启 游戏介绍
    public void Step_ArrowPointToDieDieLeIcon() {
        // Mirrors Step_CloseNewModeInfo: it clears both the Step9 panel and any earlier DieDieLe
        // arrow, then adds a fresh arrow under the GameBegin anchor.
        if (GameObject.Find("UI_Hall_GameBegin/Camera/Anchor/Panel_NewGuideStep9(Clone)")) {
            Destroy(GameObject.Find("UI_Hall_GameBegin/Camera/Anchor/Panel_NewGuideStep9(Clone)"));
        }
        if (GameObject.Find("UI_Hall_GameBegin/Camera/Anchor/Panel_ArrowPointToDieDieLe(Clone)")) {
            Destroy(GameObject.Find("UI_Hall_GameBegin/Camera/Anchor/Panel_ArrowPointToDieDieLe(Clone)"));
        }
        Transform tr_anchor = HallManager.shareInstance.m_GameBegin.transform.Find("Camera/Anchor");
        if (tr_anchor) {
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_ArrowPointToDieDieLe")) as GameObject;
            go.transform.parent = tr_anchor.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
    }

    // Step 16  触发 进入叠食物关卡
    public void Step_FirstlyInStackFoodToLevel2() {
        // 设定 3d camera  = false， 防止 箭头切换画面会有 黑屏
        UICamera.ResetEnableCamera();

        // No control type is forced here, unlike the Level_1 step, so the current i_ControlType
        // carries into Level_2.
        GlobalController.GetThis().SetLoadLevelName("Level_2");

        Application.LoadLevel("SinglePlay");
    }


    // Step 17 引导lv2 平衡操作；
    public void Step_BalanceBeginInfo() {
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_BalanceIntroduce")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
    // Step 18 完成平衡操作提示，ready to go stack food
    public void Step_BalanceFinishToStackFood() {
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_BalanceFinish")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
    // Step 19 触发 进入叠食物关卡
    public void Step_JoinInStackFood() {
        // Only sends the request. Control type is left unchanged, and ShowStep saves settings
        // right after this call.
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEnterSingleGame(5);
    }

    // Step 20
    public void Step_ShowMissionButton() {
        // Brings back the Mission button hidden in Step_FirstInHall before adding the hint that
        // points at it.
        if (!button_Mission.activeSelf) {
            button_Mission.SetActive(true);
        }
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_MissionButton")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }


    // Step 21
    public void Step_ForcePlayerOpenChapater() {
        // The anchor is looked up by scene path in the mission UI and used without a null check,
        // so UI_Hall_Mission must already be open when this step runs. The panel is renamed
        // without '(Clone)', so anything searching for it must use the plain name.
        GameObject go_anchor = GameObject.Find("UI_Hall_Mission/Camera/Anchor");
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_ForceOpenChapter")) as GameObject;
        go.name = "Panel_NewGuideStep_ForceOpenChapter";
        go.transform.parent = go_anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    // Step 22
    public void Step_ShowPlayerGetDieDieLeFristReward() {
        // This is the only step that checks go_Anchor itself; if go_Anchor is gone, the reward
        // hint is skipped.
        if (go_Anchor) {
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_ShowPlayerGetDieDieLeReward")) as GameObject;
            go.transform.parent = go_Anchor.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
    }
    // Step 23
    public void Step_ArrowToReturnAfterDieDieLe() {
        Transform tr_anchor = HallManager.shareInstance.m_GameBegin.transform.Find("Camera/Anchor");
        if (tr_anchor) {
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_ArrowToReturnAfterDieDieLe")) as GameObject;
            go.transform.parent = tr_anchor.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
    }


    // Step 24
    public void  Step_ShowShop() {
        // Steps 24 and 25 both make sure the Mall button is visible, so either can run first after
        // Step_FirstInHall has hidden it.
        if (!button_Mall.activeSelf) {
            button_Mall.SetActive(true);
        }
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_ShopButton")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    // Step 25
    public void  Step_ArrowToShop() {
        if (!button_Mall.activeSelf) {
            button_Mall.SetActive(true);
        }
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_ArrowToShopButton")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
    // Step 26
    public void  Step_ArrowToShopGood() {
        // 取消之前的提示
        if (GameObject.Find("UI_Hall/Camera/Anchor/Panel_ArrowToShopButton(Clone)")) {
            // Removes the step 25 arrow by its path under UI_Hall, then places the next arrow
            // under the shop's Anchor_BG. If the shop UI is not open, only a debug log is written
            // and no arrow appears.
            Destroy(GameObject.Find("UI_Hall/Camera/Anchor/Panel_ArrowToShopButton(Clone)"));
        }
        GameObject go_grid_parent = GameObject.Find("UIShop(2D)/Camera/Anchor_BG");
        if (go_grid_parent) {
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_ArrowToShopGood")) as GameObject;
            go.transform.parent = go_grid_parent.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }else {
            Debug.Log("Find nothing ! info jdoe");
        }

    }
    // Step 27
    public void  Step_ArrowToShopComfrim() {
        // 取消之前的提示
        if (GameObject.Find("UIShop(2D)/Camera/Anchor_BG/Panel_ArrowToShopGood(Clone)")) {
            // Clears the shop-item arrow, then looks for the purchase-confirm dialog, which is
            // itself a clone, and attaches the confirm arrow to its anchor.
            Destroy(GameObject.Find("UIShop(2D)/Camera/Anchor_BG/Panel_ArrowToShopGood(Clone)"));
        }
        GameObject go_anchor = GameObject.Find("UI_purchaseConfirm(Clone)/Camera/Anchor");
        if (go_anchor) {
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_ArrowToShopComfirm")) as GameObject;
            go.transform.parent = go_anchor.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        } else {
            Debug.Log("Find nothing ! info jdoe");
        }
    }
      

    // Step 28
    public void  Step_ShowPurchaseSucess() {
        // Shows a yes/no box whose two buttons call ContinueBuyItem or GoToGameBegin on this
        // object by name, so those method names must stay as they are written here.
        GameObject go_message_box = ((GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_YesOrNoMessageBox")));
        go_message_box.GetComponent<UI_YesOrNoMessageBox>().Init2("恭喜你购买了一件新饰品，下面以新形象去游戏吧!", this.gameObject, "ContinueBuyItem", this.gameObject, "GoToGameBegin", "继续购物", "开始游戏");

    }
    /// <summary>
    /// Both buttons mark the shop lesson done and save the teaching info. This one leaves the
    /// player in the shop.
    /// </summary>
    public void  ContinueBuyItem() {
        GlobalController.GetThis().m_TechingInfo.b_ShopBuyItemDone = true;
        GlobalController.GetThis().SaveTechingInfo();
    }
    public void  GoToGameBegin() {

        // Closes the shop through ShopUI.OnCallBackReturn when the shop root is found, marks the
        // shop lesson done and saves it, then opens the GameBegin screen. The flag is saved even
        // when the shop was not found.
        GameObject go_shop_ui = GameObject.Find("UIShop(2D)");
        if (go_shop_ui) {
            go_shop_ui.GetComponent<ShopUI>().OnCallBackReturn();
        }
        else {
            Debug.Log("Find nothing ! info jdoe");
        }

        GlobalController.GetThis().m_TechingInfo.b_ShopBuyItemDone = true;
        GlobalController.GetThis().SaveTechingInfo();

        HallManager.shareInstance.GameBegin();
    }

    // Step 29
    public void  Step_ShowHallButton() {
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_Hall")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    // Step 30
    public void  Step_ShowChatButton() {
        // When a TalkingManager exists, its simple chat panel is moved to local origin before the
        // chat hint is added.
        if (TalkingManager.GetTalkingManager() && TalkingManager.GetTalkingManager().gameObject) {
            TalkingManager.GetTalkingManager().m_SimpleTalkingPanel.transform.localPosition = Vector3.zero;
        }
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_ChatButton")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

    }

    // Step 31
    public void  Step_ShowRankingButton() {
        // Turns the Ranking button, hidden in Step_FirstInHall, back on. ShowStep clears
        // b_NewPlayerMention right after this step.
        if (!button_Ranking.activeSelf) {
            button_Ranking.SetActive(true);
        }
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_Ranking")) as GameObject;
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
    // Step 32
    public void Step_ForcePlayerClickHallRoom() {
        // 征对先退出 新人引导的玩家
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_ForceInHall")) as GameObject;
        // Named without '(Clone)' so that Step_ForcePlayerClickCreateRoom can find and destroy it
        // under go_Anchor by this exact name. Steps 33 to 40 use the same rename-then-find chain.
        go.name = "Panel_NewGuideStep_ForceInHall";
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    
    }
    // Step 33
    public void  Step_ForcePlayerClickCreateRoom() {
        // 引导
        if (go_Anchor.transform.Find("Panel_NewGuideStep_ForceInHall")) {
            // Removes the previous step's hint before adding its own, so only one forced hint sits
            // on go_Anchor at a time.
            Destroy(go_Anchor.transform.Find("Panel_NewGuideStep_ForceInHall").gameObject);
        }
        // 征对先退出 新人引导的玩家
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_ForceCreateRoom")) as GameObject;
        go.name = "Panel_NewGuideStep_ForceCreateRoom";
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    // Step 34
    public void  Step_ForcePlayerComfirmCreateRoom() {
        if (go_Anchor.transform.Find("Panel_NewGuideStep_ForceCreateRoom")) {
            Destroy(go_Anchor.transform.Find("Panel_NewGuideStep_ForceCreateRoom").gameObject);
        }
        // UI_CreateRoomConfirm/Camera/Anchor is used without a null check, so the create-room
        // confirm UI must be open when this step runs.
        GameObject go_anchor = GameObject.Find("UI_CreateRoomConfirm/Camera/Anchor");
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_ForceCreateRoomComfirm")) as GameObject;
        go.name = "Panel_NewGuideStep_ForceCreateRoomComfirm";
        go.transform.parent = go_anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
    // Step 35
    public void  Step_ShowPlayerCreateRoomSuccess() {
        // Shows a system message box with an empty title and an empty callback name, targeting
        // this object. After it, ShowStep clears the new-player flag and saves.
        GameObject go = ((GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")));
        go.GetComponent<UI_SystemMessgeBox>().SetMessageBox(string.Empty, "恭喜，成功创建一个房间。", this.gameObject, string.Empty);
    }

    // Step 36
    public void  Step_ForcePlayerInChat() {
        GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_ForceInChat")) as GameObject;
        go.name = "Panel_NewGuideStep_ForceInChat";
        go.transform.parent = go_Anchor.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
    // Step 37
    public void  Step_ForcePlayerInFriend() {
        // Step 36's hint lives under go_Anchor, while steps 37 to 40 put theirs under
        // UI_talking/Camera/Anchor. The lookups therefore switch from go_Anchor.transform.Find to
        // full-path GameObject.Find.
        if (go_Anchor.transform.Find("Panel_NewGuideStep_ForceInChat")) {
            Destroy(go_Anchor.transform.Find("Panel_NewGuideStep_ForceInChat").gameObject);
        }
        GameObject go_anchor = GameObject.Find("UI_talking/Camera/Anchor");
        if (go_anchor) {
            // If the chat UI is not open, no hint is placed, but ShowStep still advances.
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_ForceInFriend")) as GameObject;
            go.name = "Panel_NewGuideStep_ForceInFriend";
            go.transform.parent = go_anchor.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
    }
    // Step 38
    public void  Step_ForcePlayerInAddFriend() {
        // Each of steps 38 to 41 deletes the renamed hint of the step before it by full path, then
        // adds its own under the same chat anchor.
        if (GameObject.Find("UI_talking/Camera/Anchor/Panel_NewGuideStep_ForceInFriend")) {
            Destroy(GameObject.Find("UI_talking/Camera/Anchor/Panel_NewGuideStep_ForceInFriend"));
        }
        GameObject go_anchor = GameObject.Find("UI_talking/Camera/Anchor");
        if (go_anchor) {
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_ForceInAddFriend")) as GameObject;
            go.name = "Panel_NewGuideStep_ForceInAddFriend";
            go.transform.parent = go_anchor.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
    }
    // Step 39
    public void  Step_ForcePlayerClickAFriend() {
        if (GameObject.Find("UI_talking/Camera/Anchor/Panel_NewGuideStep_ForceInAddFriend")) {
            Destroy(GameObject.Find("UI_talking/Camera/Anchor/Panel_NewGuideStep_ForceInAddFriend"));
        }
        GameObject go_anchor = GameObject.Find("UI_talking/Camera/Anchor");
        if (go_anchor) {
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_ForceToClickAFriend")) as GameObject;
            go.name = "Panel_NewGuideStep_ForceToClickAFriend";
            go.transform.parent = go_anchor.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
    }
    // Step 40
    public void  Step_ForcePlayerAddFriend() {
        if (GameObject.Find("UI_talking/Camera/Anchor/Panel_NewGuideStep_ForceToClickAFriend")) {
            Destroy(GameObject.Find("UI_talking/Camera/Anchor/Panel_NewGuideStep_ForceToClickAFriend"));
        }
        GameObject go_anchor = GameObject.Find("UI_talking/Camera/Anchor");
        if (go_anchor) {
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/NewGuide/Panel_NewGuideStep_ForceToClickAddFriend")) as GameObject;
            go.name = "Panel_NewGuideStep_ForceToClickAddFriend";
            go.transform.parent = go_anchor.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
    }
    // Step 41
    public void  Step_AddFriendSucess() {
        // The final step only clears the last forced hint. ShowStep then clears b_NewPlayerMention
        // and saves.
        if (GameObject.Find("UI_talking/Camera/Anchor/Panel_NewGuideStep_ForceToClickAddFriend")) {
            Destroy(GameObject.Find("UI_talking/Camera/Anchor/Panel_NewGuideStep_ForceToClickAddFriend"));
        }
    }
}
