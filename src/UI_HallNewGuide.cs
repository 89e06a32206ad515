/*
 * Handles taps on a tutorial overlay. Update counts elapsed time, and both tap handlers ignore
 * taps during the first second. DestoryThisPanel reads the global tutorial step and, depending on
 * its value, asks the hall's guide UI or the guide manager on the UI_GamePlaying object to show
 * that step, starts a game logic or opens the mission list, and then in most branches destroys the
 * overlay. DestoryThisPanel2 only applies the delay and destroys it.
 */
using UnityEngine;

/// <summary>
///  菜单界面引导
/// </summary>
public class UI_HallNewGuide : MonoBehaviour
{
    /// <summary>
    /// Seconds since the overlay appeared; it stops increasing once it reaches 1, which is all the
    /// tap guard needs.
    /// </summary>
    float f_CanPressTime;
	// Update is called once per frame
	void Update () 
    {
        if (f_CanPressTime < 1)
        {
            f_CanPressTime += Time.deltaTime;
        }
    }

    // 点击屏幕销毁本对象
    public void DestoryThisPanel()
    {
        // 防止点击太快
        if (f_CanPressTime < 1)
        {
            return;
        }

        // Steps 1, 21, 31, 32, 41 and 42 go to the hall guide UI, which is skipped when that UI is
        // absent, and steps 4, 5, 102 and 110 go to the UI_GamePlaying manager. Tests written as
        // step - 1 == n match step n+1.
        if (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 1)
        {
            if (HallManager.shareInstance.m_NewGuideUI)
            {
                HallManager.shareInstance.m_NewGuideUI.ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
            }
            GameObject.Destroy(this.gameObject);
        }
        //更换界面引导
        else if (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 102)
        {
            // GameObject.Find returns null when no active object has this name, so these branches
            // require UI_GamePlaying to be active in the scene.
            GameObject obj = GameObject.Find("UI_GamePlaying");
            obj.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
            GameObject.Destroy(this.gameObject);
        }
        //用轮盘签到
        else if (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 106)
        {
            // Unlike the other branches, this one leaves the overlay in place after showing step
            // 106.
            GameObject obj = GameObject.Find("UI_GamePlaying");
            obj.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
        }
        //备战引导
        else if (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 4)
        {
            GameObject obj = GameObject.Find("UI_GamePlaying");
            obj.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
            GameObject.Destroy(this.gameObject);
        }//开始游戏
        else if (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 5)
        {
            GameObject obj = GameObject.Find("UI_GamePlaying");
            obj.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
            GameObject.Destroy(this.gameObject);
        }// 引导结束后开始游戏 5
        else if (GlobalController.m_CurrentGameSettings.i_NewGuideStep - 1 == 5)
        {
            // Matches step 6: the as-cast yields null unless the current logic is
            // GameLogic_CollectCoins, so only that logic is started.
            if (SingleModeManager.GetThis().GetGameLoginc() as GameLogic_CollectCoins)
            {
                ((GameLogic_CollectCoins)SingleModeManager.GetThis().GetGameLoginc()).LogicBegin();
            } 
            GameObject.Destroy(this.gameObject);
        }// 引导结束后开始游戏 10
        else if (GlobalController.m_CurrentGameSettings.i_NewGuideStep - 1 == 10)
        {
            // Matches step 11: sets the hall game mode to 4 before showing the mission list.
            HallManager.i_HallGameMode = 4;
            HallManager.shareInstance.MissionListShow();
            GameObject.Destroy(this.gameObject);
        }
        //选择道具
        else if (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 21)
        {
            if (HallManager.shareInstance.m_NewGuideUI)
            {
                HallManager.shareInstance.m_NewGuideUI.ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
            }
            GameObject.Destroy(this.gameObject);
        }
        //吃豆引导
        else if (GlobalController.m_CurrentGameSettings.i_NewGuideStep - 1 == 108)
        {
            // Matches step 109 and starts the current game logic's own guide.
            SingleModeManager.GetThis().GetGameLoginc().m_NewGuide.Begin();
            GameObject.Destroy(this.gameObject);
        }
        //设置界面引导
        else if (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 110)
        {
            GameObject obj = GameObject.Find("UI_GamePlaying");
            obj.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
            GameObject.Destroy(this.gameObject);
        }
        else if (GlobalController.m_CurrentGameSettings.i_NewGuideStep - 1 == 30)
        {            
            if (HallManager.shareInstance.m_NewGuideUI)
            {
                HallManager.shareInstance.m_NewGuideUI.ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
            }
            GameObject.Destroy(this.gameObject);
        }
        //抢先领奖励引导1
        else if (GlobalController.m_CurrentGameSettings.i_NewGuideStep - 1 == 31)
        {
            if (HallManager.shareInstance.m_NewGuideUI)
            {
                HallManager.shareInstance.m_NewGuideUI.ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
            }
            GameObject.Destroy(this.gameObject);
        }
        //抢先领奖励引导2
        else if (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 41)
        {
            if (HallManager.shareInstance.m_NewGuideUI)
            {
                HallManager.shareInstance.m_NewGuideUI.ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
            }
            GameObject.Destroy(this.gameObject);
        }
        else if (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 42)
        {
            if (HallManager.shareInstance.m_NewGuideUI)
            {
                HallManager.shareInstance.m_NewGuideUI.ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
            }
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            // Any other step only removes the overlay.
            GameObject.Destroy(this.gameObject);
        }
    }

    //专属
    public void DestoryThisPanel2()
    {
        // 防止点击太快
        if (f_CanPressTime < 1)
        {
            return;
        }
        // Unlike DestoryThisPanel, this closes the overlay without running any step handler.
        GameObject.Destroy(this.gameObject);
    }

}
