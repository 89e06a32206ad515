/*
 * One row in the mission list. InitMisionItem reads the server's mission status to choose which
 * buttons and sprites are visible, sets the icon, splits the description, builds the reward text,
 * and stores the id, link type and message for later calls. ButtonDown either requests the reward
 * for a completed mission or navigates to where the mission is played, chosen by the link code.
 * MissionGetReward marks the row done and shows a box whose callback refreshes UI_Hall_Mission.
 * The RequestJoinRoom methods select a multiplayer level and open the challenge UI.
 */
using System;
using UnityEngine;

public class MissionItem : MonoBehaviour
{
	public GameObject m_MissionTitle;

	public GameObject m_MissionContent;

	public UILabel label_ContentTitle;

	public GameObject button_MissionRecieve;

	public GameObject m_MissionGo;

	public GameObject m_MissionGet;

	public GameObject m_MissionDisable;

	public UILabel label_MissionStatus;

	public GameObject m_MissionReward1;

	public GameObject m_SpriteDone;

	public UISprite m_SpriteIcon;

	/// <summary>
	/// Reset on every InitMisionItem, so a reused row never keeps an earlier completed state.
	/// </summary>
	private bool b_Done;

	private int i_MissionId;

	/// <summary>
	/// Destination code read by ButtonDown; it stays 1 until InitMisionItem copies the mission's
	/// link value.
	/// </summary>
	private int i_LinkType = 1;

	/// <summary>
	/// Kept so MissionGetReward can rebuild the reward text without new data from the server.
	/// </summary>
	private MSG_Mission s_mission;

	public void InitMisionItem(MSG_Mission mainMission, Mission mission)
	{
		this.s_mission = mainMission;
		this.i_LinkType = mainMission.link;
		this.b_Done = false;
		// Each listed status turns on exactly one of the receive, go, get, disable or done
		// objects; a status outside these cases leaves the previous visibility unchanged.
		switch ((enum_MissionStatus)mission.s)
		{
		case enum_MissionStatus.STATUS_未激活:
			this.button_MissionRecieve.SetActive(false);
			this.m_MissionGo.SetActive(false);
			this.m_MissionGet.SetActive(false);
			this.m_MissionDisable.SetActive(true);
			this.m_SpriteDone.SetActive(false);
			this.label_MissionStatus.text = "未激活";
			break;
		case enum_MissionStatus.STATUS_可接取:
			this.button_MissionRecieve.SetActive(true);
			this.m_MissionGo.SetActive(false);
			this.m_MissionGet.SetActive(false);
			this.m_MissionDisable.SetActive(false);
			this.m_SpriteDone.SetActive(false);
			this.label_MissionStatus.text = "未接受";
			break;
		case enum_MissionStatus.STATUS_未完成:
			this.button_MissionRecieve.SetActive(false);
			this.m_MissionGo.SetActive(true);
			this.m_MissionGet.SetActive(false);
			this.m_MissionDisable.SetActive(false);
			this.m_SpriteDone.SetActive(false);
			this.label_MissionStatus.text = "已接受";
			break;
		case enum_MissionStatus.STATUS_已完成:
			this.button_MissionRecieve.SetActive(false);
			// b_Done is only ever set true here, so ButtonDown claims a reward only for completed
			// missions.
			this.b_Done = true;
			this.m_MissionGo.SetActive(false);
			this.m_MissionGet.SetActive(true);
			this.m_MissionDisable.SetActive(false);
			this.m_SpriteDone.SetActive(false);
			this.label_MissionStatus.text = "已完成";
			break;
		case enum_MissionStatus.STATUS_结束:
			this.button_MissionRecieve.SetActive(false);
			this.m_MissionGo.SetActive(false);
			this.m_MissionGet.SetActive(false);
			this.m_MissionDisable.SetActive(false);
			this.label_MissionStatus.text = string.Empty;
			this.m_SpriteDone.SetActive(true);
			break;
		}
		// Only pic values 1 to 5 set an icon; any other value keeps the current sprite.
		switch (mainMission.pic)
		{
		case 1:
			this.m_SpriteIcon.spriteName = "Ui_Mission _Icon_1";
			break;
		case 2:
			this.m_SpriteIcon.spriteName = "Ui_Mission _Icon_2";
			break;
		case 3:
			this.m_SpriteIcon.spriteName = "Ui_Mission _Icon_3";
			break;
		case 4:
			this.m_SpriteIcon.spriteName = "Ui_Mission _Icon_4";
			break;
		case 5:
			this.m_SpriteIcon.spriteName = "Ui_Mission _Icon_5";
			break;
		}
		// Splitting on '|': one part shows the whole text with an empty title, "A|B" gives title
		// "A" and content "B", and three or more parts leave both labels as they were.
		string[] parts = mainMission.missionDescrib.Split(new char[]
		{
			'|'
		});
		if (parts.Length == 1)
		{
			this.label_ContentTitle.text = string.Empty;
			this.m_MissionContent.GetComponent<UILabel>().text = mainMission.missionDescrib;
		}
		else
		{
			if (parts.Length == 2)
			{
				this.label_ContentTitle.text = parts[0];
				this.m_MissionContent.GetComponent<UILabel>().text = parts[1];
			}
		}
		string rewardText = string.Empty;
		// Non-type-3 missions show experience and gold; with mg 1 both are multiplied by the
		// player's grade, e.g. exp 10 at grade 3 shows "经验：30". Type 3 shows a coin line if yb is
		// nonzero, then one prop name per line.
		if (mainMission.type != 3)
		{
			if (mainMission.missionRewards.mg == 1)
			{
				rewardText = "经验：" + mainMission.missionRewards.exp * cls_PlayerData.GetPlayerData().GetMyAnimal().grade;
				rewardText = rewardText + "\n金钱：" + mainMission.missionRewards.jb * cls_PlayerData.GetPlayerData().GetMyAnimal().grade;
			}
			else
			{
				rewardText = "经验：" + mainMission.missionRewards.exp;
				rewardText = rewardText + "\n金钱：" + mainMission.missionRewards.jb;
			}
		}
		else
		{
			if (mainMission.missionRewards.yb != 0)
			{
				rewardText = rewardText + "熊猫币:" + mainMission.missionRewards.yb + "个";
			}
			for (int i = 0; i < mainMission.missionRewards.missionPropAward.Count; i++)
			{
				if (rewardText != string.Empty)
				{
					rewardText += "\n";
				}
				rewardText += ((MSG_Commodity)ShopUI.GetShopPropHashTable()[mainMission.missionRewards.missionPropAward[i].propId]).propName;
			}
		}
		// Stored for ButtonDown and MissionRecieve, which identify the mission to the server by
		// this id.
		this.i_MissionId = mainMission.missionId;
		this.m_MissionReward1.GetComponent<UILabel>().text = rewardText;
	}

	public void ButtonDown()
	{
		// Only sends the request; the row changes when MissionGetReward is called.
		if (this.b_Done)
		{
			Debug.Log(this.i_MissionId + " SendMessageRequestMissionReward!");
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestMissionReward(this.i_MissionId);
		}
		else
		{
			GlobalController.GetThis().PlayUICommonSoundReturn();
			UICamera.ResetEnableCamera();
			UICamera.ReturnBackUICameraEX();
			HallManager hall = GameObject.Find("HallManager").GetComponent<HallManager>();
			// Unknown link codes do nothing beyond the sound and camera reset above.
			switch (this.i_LinkType)
			{
			case 1:
				hall.InitGameHall();
				HallManager.i_HallGameMode = 1;
				hall.GameBegin();
				// Destroying the root removes the whole mission window this row sits in, not just
				// the row.
				UnityEngine.Object.Destroy(base.transform.root.gameObject);
				break;
			case 2:
				hall.InitGameHall();
				HallManager.i_HallGameMode = 2;
				hall.GameBegin();
				UnityEngine.Object.Destroy(base.transform.root.gameObject);
				break;
			case 3:
				hall.InitGameHall();
				// Switches to the tutorial mission tab and leaves the window open.
				GameObject.Find("UI_Hall_Mission").GetComponent<HallMissionManager>().TechMission.GetComponent<UICheckbox>().isChecked = true;
				break;
			case 4:
				hall.InitGameHall();
				{
					TalkingManager talking = GameObject.Find("UI_talking").GetComponent<TalkingManager>();
					// Unity's bool conversion on the component checks that it exists before using
					// it.
					if (talking)
					{
						talking.ShowWorldTalkingUI();
						talking.ShowFriendUI();
					}
				}
				UnityEngine.Object.Destroy(base.transform.root.gameObject);
				break;
			case 5:
				hall.InitGameHall();
				UnityEngine.Object.Destroy(base.transform.root.gameObject);
				break;
			case 13:
				cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEnterTreasureLevel();
				break;
			// Codes 14 to 20 enter single game 4 to 10, i.e. the code minus 10.
			case 14:
				cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEnterSingleGame(4);
				break;
			case 15:
				cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEnterSingleGame(5);
				break;
			case 16:
				cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEnterSingleGame(6);
				break;
			case 17:
				cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEnterSingleGame(7);
				break;
			case 18:
				cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEnterSingleGame(8);
				break;
			case 19:
				cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEnterSingleGame(9);
				break;
			case 20:
				cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEnterSingleGame(10);
				break;
			// Codes 21 to 25 map to RequestJoinRoom1 to RequestJoinRoom5.
			case 21:
				this.RequestJoinRoom1();
				break;
			case 22:
				this.RequestJoinRoom2();
				break;
			case 23:
				this.RequestJoinRoom3();
				break;
			case 24:
				this.RequestJoinRoom4();
				break;
			case 25:
				this.RequestJoinRoom5();
				break;
			// Codes 31 to 33 load SinglePlay directly with Level_1, Level_2 and Level_11.
			case 31:
				GlobalController.GetThis().SetLoadLevelName("Level_1");
				Application.LoadLevel("SinglePlay");
				break;
			case 32:
				GlobalController.GetThis().SetLoadLevelName("Level_2");
				Application.LoadLevel("SinglePlay");
				break;
			case 33:
				GlobalController.GetThis().SetLoadLevelName("Level_11");
				Application.LoadLevel("SinglePlay");
				break;
			case 400:
				Debug.Log("400");
				// Codes 400 and 500 turn on the new-player guide at step 60 or 50 before
				// rebuilding the hall.
				GlobalController.m_CurrentGameSettings.b_NewPlayerMention = true;
				GlobalController.m_CurrentGameSettings.i_NewGuideStep = 60;
				hall.InitGameHall();
				UnityEngine.Object.Destroy(base.transform.root.gameObject);
				break;
			case 500:
				Debug.Log("500");
				GlobalController.m_CurrentGameSettings.b_NewPlayerMention = true;
				GlobalController.m_CurrentGameSettings.i_NewGuideStep = 50;
				hall.InitGameHall();
				UnityEngine.Object.Destroy(base.transform.root.gameObject);
				break;
			}
		}
	}

	public void MissionRecieve()
	{
		// Only asks the server to accept the mission; the row's buttons are not updated here.
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRecieveMission(this.i_MissionId);
	}

	/// <summary>
	/// The argument replaces the title text. m_MissionGet is destroyed, so the claim button cannot
	/// come back on this row. The reward text is rebuilt by the same rules as InitMisionItem from
	/// s_mission, so that method must have run first.
	/// </summary>
	public void MissionGetReward(string s = "")
	{
		this.m_MissionTitle.GetComponent<UILabel>().text = s;
		this.m_SpriteDone.SetActive(true);
		UnityEngine.Object.Destroy(this.m_MissionGet);
		string rewardText = string.Empty;
		if (this.s_mission.type != 3)
		{
			if (this.s_mission.missionRewards.mg == 1)
			{
				rewardText = "经验：" + this.s_mission.missionRewards.exp * cls_PlayerData.GetPlayerData().GetMyAnimal().grade;
				rewardText = rewardText + "\n金钱：" + this.s_mission.missionRewards.jb * cls_PlayerData.GetPlayerData().GetMyAnimal().grade;
			}
			else
			{
				rewardText = "经验：" + this.s_mission.missionRewards.exp;
				rewardText = rewardText + "\n金钱：" + this.s_mission.missionRewards.jb;
			}
		}
		else
		{
			if (this.s_mission.missionRewards.yb != 0)
			{
				rewardText = rewardText + "熊猫币:" + this.s_mission.missionRewards.yb + "个";
			}
			for (int i = 0; i < this.s_mission.missionRewards.missionPropAward.Count; i++)
			{
				if (rewardText != string.Empty)
				{
					rewardText += "\n";
				}
				rewardText += ((MSG_Commodity)ShopUI.GetShopPropHashTable()[this.s_mission.missionRewards.missionPropAward[i].propId]).propName;
			}
		}
		// Type 4 missions refresh through "ShowChapterMission" when the box closes; all others use
		// "ShowAchievement".
		if (this.s_mission.type == 4)
		{
			GameObject messageBox = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
			messageBox.GetComponent<UI_SystemMessgeBox>().SetMessageBox("领取成功", rewardText, GameObject.Find("UI_Hall_Mission"), "ShowChapterMission");
		}
		else
		{
			GameObject messageBox = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
			messageBox.GetComponent<UI_SystemMessgeBox>().SetMessageBox("领取成功", rewardText, GameObject.Find("UI_Hall_Mission"), "ShowAchievement");
		}
	}

	public void RequestJoinRoom1()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();
		TechingLevelConfiguration m_TechingInfo = GlobalController.GetThis().m_TechingInfo;
		// The flag is saved before the player answers, so the prompt appears at most once even if
		// it is dismissed. Yes loads the guide level and No joins normally.
		if (!m_TechingInfo.b_DieDieLeFristIn)
		{
			GameObject guideBox = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/UI_YesOrNoMessageBox")) as GameObject;
			guideBox.GetComponent<UI_YesOrNoMessageBox>().Init("这是你第一次进入叠叠乐多人联网，是否需要进入新手引导了解规则？", base.gameObject, "JoinDeiDeiLeNewGuide", base.gameObject, "JoinRoom1");
			m_TechingInfo.b_DieDieLeFristIn = true;
			GlobalController.GetThis().SaveTechingInfo();
		}
		else
		{
			this.JoinRoom1();
		}
	}

	/// <summary>
	/// Plays no sound of its own because RequestJoinRoom1 already played one.
	/// </summary>
	public void JoinRoom1()
	{
		GlobalController.GetThis().SetLoadLevelName("Level_1");
		UI_Challenge.ShowChallenge("Level_1", false);
	}

	public void JoinDeiDeiLeNewGuide()
	{
		UICamera.ResetEnableCamera();
		// The guide uses the local Level_11 scene instead of the challenge UI.
		GlobalController.GetThis().SetLoadLevelName("Level_11");
		Application.LoadLevel("SinglePlay");
	}

	/// <summary>
	/// Rooms 2 to 5 follow the same pattern as room 1 but without a first-time prompt.
	/// </summary>
	public void RequestJoinRoom2()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();
		GlobalController.GetThis().SetLoadLevelName("Level_2");
		UI_Challenge.ShowChallenge("Level_2", false);
	}

	public void RequestJoinRoom3()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();
		GlobalController.GetThis().SetLoadLevelName("Level_3");
		UI_Challenge.ShowChallenge("Level_3", false);
	}

	public void RequestJoinRoom4()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();
		GlobalController.GetThis().SetLoadLevelName("Level_4");
		UI_Challenge.ShowChallenge("Level_4", false);
	}

	public void RequestJoinRoom5()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();
		GlobalController.GetThis().SetLoadLevelName("Level_5");
		UI_Challenge.ShowChallenge("Level_5", false);
	}
}
