/*
 * Lets the player pick a multiplayer room type from roomdateArray with left and right buttons;
 * index 2 is always skipped. Confirming creates a room for the level at index + 1 with that
 * entry's player count. The first confirm ever instead offers a beginner guide, and the flag is
 * saved before the offer so that confirming again goes through.
 */
using UnityEngine;

public class UI_CreateRoomConfirm : MonoBehaviour {
    [System.Serializable]
    public class RoomDate
    {
        public string str_RoomDescription;
        public string str_RoomIconName;
        public int roomPlayerCount;       
    }

    public RoomDate[] roomdateArray;

    public UILabel label_roomName;
    public GameObject m_goldIcon;


    int currentRoomID;
    private void OnCallBackLeftButton()
    {
        // Wraps around both ways. For example, with five entries, going left from 0 gives 4, and
        // going left from 3 lands on 2 and moves on to 1.
        currentRoomID--;
        if (currentRoomID < 0)
        {
            currentRoomID = roomdateArray.Length - 1;
        }
        if (currentRoomID == 2)
            currentRoomID--;
        Initial(currentRoomID);
    }

    private void OnCallBackRightButton()
    {
        currentRoomID++;
        if (currentRoomID >= roomdateArray.Length)
        {
            currentRoomID = 0;
        }
        if (currentRoomID == 2)
            currentRoomID++;
        Initial(currentRoomID);
    }

    public void Initial(int id)
    {
        // Reads currentRoomID rather than id. The room label is the enum_MultiMode name at that
        // index.
        m_goldIcon.GetComponent<UISprite>().spriteName = roomdateArray[currentRoomID].str_RoomIconName;
        label_roomName.text = ((enum_MultiMode)currentRoomID).ToString();
    }

    private void OnCallBackConfirm()
    {
        // The yes/no box calls JoinDeiDeiLeNewGuide or OnCallBackConfirm on this object. The flag
        // is set and saved first, so the second OnCallBackConfirm creates the room.
        if (!GlobalController.GetThis().m_TechingInfo.b_DieDieLeFristIn)
        {
            m_goldIcon.transform.parent.gameObject.SetActive(false);
            GameObject go_YesOrNoMessageBox = GameObject.Instantiate(Resources.Load("Prefabs/UI/UI_YesOrNoMessageBox")) as GameObject;
            go_YesOrNoMessageBox.GetComponent<UI_YesOrNoMessageBox>().Init("这是你第一次进入叠叠乐多人联网，是否需要进入新手引导了解规则？", gameObject, "JoinDeiDeiLeNewGuide", gameObject, "OnCallBackConfirm");
            GlobalController.GetThis().m_TechingInfo.b_DieDieLeFristIn = true;
            GlobalController.GetThis().SaveTechingInfo();
            return;
        }
        // Room index 0 maps to "Level_1".
        GameObject.Find("GlobalManager").GetComponent<GlobalController>().SetLoadLevelName("Level_" + (currentRoomID + 1));
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestCreateRoom("Level_" + (currentRoomID + 1), roomdateArray[currentRoomID].roomPlayerCount);
        Destroy(gameObject);
    }

    private void OnCallBackCancel()
    {
        Destroy(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        transform.name = name.Replace("(Clone)", string.Empty);
        UICamera.SetEnableCameraByTag("Camera_purchase");
        Initial(currentRoomID);

        // During the beginner guide, step 52 is shown once this dialog opens.
        if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention && GlobalController.m_CurrentGameSettings.i_NewGuideStep == 52)
        {
            HallManager.shareInstance.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
        }
    }

    void OnDestroy()
    {
        UICamera.ReturnBackUICameraEX();
    }

    public void JoinDeiDeiLeNewGuide()
    {
        UICamera.ResetEnableCamera();
        // Level_94 is the guide level, played through the SinglePlay scene.
        GlobalController.GetThis().SetLoadLevelName("Level_94");
        Application.LoadLevel("SinglePlay");
    }
}
