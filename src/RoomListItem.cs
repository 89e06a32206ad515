/*
 * Fills one row of a room list and joins that room on request. SetRoomInfo stores the room name
 * and level key, shows the id, shows the player count as current/max, and shows a display name for
 * keys Level_1 to Level_5 (blank for any other key). JoinRoom sets the load level on
 * GlobalController and then sends the join request by room name.
 */
using UnityEngine;


public class RoomListItem : MonoBehaviour
{
    public GameObject m_RoomID;
    public GameObject m_RoomMode;
    public GameObject m_RoomLevel;
    public GameObject m_RoomPlayNum;

    private string s_RoomID;

    private string s_LoadLevel;

    public void SetRoomInfo(string s_ID, int i_Mode, int i_PlayerNum, int i_PlayerCount, string s_RoomLevel)
    {
        s_RoomID = s_ID;

        s_LoadLevel = s_RoomLevel;

        m_RoomID.GetComponent<UILabel>().text = s_ID;
        m_RoomMode.GetComponent<UILabel>().text = string.Empty;

        string levelName = string.Empty;
        switch (s_RoomLevel)
        {
            case "Level_1":
                levelName = enum_GameName.叠叠乐.ToString();
                break;
            case "Level_2":
                levelName = enum_GameName.红色之争.ToString();
                break;
            case "Level_3":
                levelName = enum_GameName.足球迷.ToString();
                break;
            case "Level_4":
                levelName = enum_GameName.智取敌营.ToString();
                break;
            case "Level_5":
                levelName = enum_GameName.一起送汉堡.ToString();
                break;
        }
        m_RoomLevel.GetComponent<UILabel>().text = levelName;
        // i_PlayerNum over i_PlayerCount, e.g. 3 and 4 show 3/4.
        m_RoomPlayNum.GetComponent<UILabel>().text = i_PlayerNum + "/" + i_PlayerCount;
    }

    public void JoinRoom()
    {
        Debug.Log("Join the Room : " + s_RoomID + " LevelName : " + s_LoadLevel);
        GlobalController.GetThis().SetLoadLevelName(s_LoadLevel);

        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestJoinRoomByRoomName(s_RoomID);
    }
}
