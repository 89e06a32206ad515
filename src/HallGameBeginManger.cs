/*
 * Runs the hall's level-select screen, which has a single-player strip of level items and a
 * multiplayer list of five rooms. Start loads or creates the saved level-progress file, spawns the
 * single-player items in display order through GetTruelyLevel, and reads lock bits through
 * CompareLevelIsLock to strip lock overlays. UnlockLevel later sets those same bits. Update
 * scrolls the single-player strip while an arrow is held. Mode switches write
 * HallManager.i_HallGameMode, which Start reads to restore the chosen tab. Room requests either
 * offer an unlock that sends a network message, or set the level name and open the challenge view.
 */
using UnityEngine;
using System.Collections;
using System;

public class HallGameBeginManger : MonoBehaviour {


	public Camera m_Camera;
	/// <summary>
	/// Indexed by level index, not display slot. GetTruelyLevel yields indices 2 to 9, so the array
	/// needs at least 10 entries.
	/// </summary>
	public string[] m_levelName;
	/// <summary>
	/// Unlock prices indexed the same way as m_levelName, so it also needs at least 10 entries.
	/// </summary>
	public int[] i_UnlockMoney;
	public GameObject m_SingleMode;
	public GameObject m_MutiMode;
	public GameObject m_SingleModeButton;
	public GameObject m_MutiModeButton;
	cls_PlayerLevelInfo[] playerLevelInfos;
	public GameObject m_ButtonEffect11;
	public GameObject m_ButtonEffect12;
	public GameObject m_ButtonEffect21;
	public GameObject m_ButtonEffect22;
	/// <summary>
	/// One locker overlay per multiplayer room, in room order. The index matches
	/// b_MutiLevelLockStatus, so at least 5 are needed.
	/// </summary>
	public GameObject[] go_MutiLevelItemLockers;
	/// <summary>
	/// Maps the single-player level number (3 to 10 as built in UpdateLevelInfo) to its spawned
	/// item. UnlockLevel uses it to find the item whose lock it removes.
	/// </summary>
	Hashtable hash_LevelItem = new Hashtable();
	[HideInInspector]
	bool[] b_MutiLevelLockStatus = new bool[5];

	void Start()
	{
		// Mode 2 is the value ChangeToMutiMode stores, so reopening the hall starts on the
		// multiplayer tab.
		if(HallManager.i_HallGameMode == 2)
		{
			m_SingleModeButton.GetComponent<UICheckbox>().isChecked = false;
			m_MutiModeButton.GetComponent<UICheckbox>().isChecked = true;
		}

		UICamera.SetEnableCameraByTag("Camera_Gamebegin");

		System.IO.FileInfo t = new System.IO.FileInfo(Application.persistentDataPath + FileData.FileData_玩家关卡存档);
		// When no save exists, a default of 10 entries is written in which only entry 0 has status
		// 1. Later visits then read that file back.
		if (t.Exists)
		{
			string sJsonFromStudent = System.IO.File.ReadAllText(Application.persistentDataPath + FileData.FileData_玩家关卡存档);
			playerLevelInfos = JsonFx.Json.JsonReader.Deserialize<cls_PlayerLevelInfo[]>(sJsonFromStudent);
		}
		else
		{
			playerLevelInfos = new cls_PlayerLevelInfo[10];

			for (int i = 0;i < 10; i++)
			{
				playerLevelInfos[i] = new cls_PlayerLevelInfo();
				playerLevelInfos[i].i_Level = i;
				playerLevelInfos[i].i_StarNum = 0;
				playerLevelInfos[i].i_BestTime = 0;
				if(i == 0)
				{
					playerLevelInfos[i].i_Status = 1;
				}
				else
				{
					playerLevelInfos[i].i_Status = 0;
				}
			}

			//Start to write player data.
			string sJsonFromMyPlayerData2 = JsonFx.Json.JsonWriter.Serialize(playerLevelInfos);
			System.IO.File.WriteAllText(Application.persistentDataPath + FileData.FileData_玩家关卡存档, sJsonFromMyPlayerData2);
			Debug.Log("Write Player Data Success !");
		}

		// Must run before the guide steps below so that the single-player items already exist
		// under m_SingleMode.
		UpdateLevelInfo();

		// CompareLevelIsLock returns true when the room's bit is set in mS, and UnlockLevel sets
		// that bit. A true result here therefore clears the lock flag and destroys the overlay.
		for(int i = 0 ; i < b_MutiLevelLockStatus.Length ; i++)
		{
			b_MutiLevelLockStatus[i] = true;
			if(CompareLevelIsLock(i + 1, false))
			{
				b_MutiLevelLockStatus[i] = false;
				Destroy(go_MutiLevelItemLockers[i]);
			}
		}

		// Only one guide step is shown, chosen in order: guide step 2 first, then the first
		// coin-collect step, then the multiplayer intro. In each case dragging the single-player
		// strip is turned off.
		if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention)
		{
			if(GlobalController.m_CurrentGameSettings.i_NewGuideStep == 2)
			{
				HallManager.shareInstance.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
				if((GlobalController.m_CurrentGameSettings.i_NewGuideStep - 1) == 2)
				{
					if(GameObject.Find("UI_Hall/Camera/Anchor/Panel_NewGuideStep1(Clone)"))
					{
						Destroy(GameObject.Find("UI_Hall/Camera/Anchor/Panel_NewGuideStep1(Clone)"));
					}
				}
				m_SingleMode.GetComponent<UIDraggablePanel>().enabled = false;
			}
			else
			if(!GlobalController.GetThis().m_TechingInfo.b_CollectCoinFristIn)
			{
				HallManager.shareInstance.GetComponent<UI_HallNewGuideManager>().Step_FirstlyPressPlayGameButton();
				m_SingleMode.GetComponent<UIDraggablePanel>().enabled = false;
			}
			else
			if(GlobalController.GetThis().m_TechingInfo.b_CollectCoinFristIn && !GlobalController.GetThis().m_TechingInfo.b_DieDieLeFristDone)
			{
				HallManager.shareInstance.GetComponent<UI_HallNewGuideManager>().Step_CloseNewModeInfo();
				m_SingleMode.GetComponent<UIDraggablePanel>().enabled = false;
			}
		}
	}

	void Update()
	{
		// Polled every frame, because the arrow scrolling depends on the mouse being held, not on
		// a click event.
		CheckMoveButton();
	}

	/// <summary>
	/// Returns true when the level's bit is set in the stored flags, which is the state UnlockLevel
	/// produces. Single-player level N uses bit N-3, so level 3 is bit 0 and level 10 is bit 7.
	/// Multiplayer room N uses bit N-1 of mS, so room 3 tests value 4.
	/// </summary>
	public static bool CompareLevelIsLock(int level, bool b_SinglePlay = true)
	{
		if(b_SinglePlay)
		{
			if(level < 2)
			{
				Debug.LogError("No this level !");
				return false;
			}

			if((cls_PlayerData.GetPlayerData().GetLevelLockStatus().sS & (int)Math.Pow(2,(level - 3))) !=0)
			{
				return true;
			}
		}
		else
		{
			if((cls_PlayerData.GetPlayerData().GetLevelLockStatus().mS & (int)Math.Pow(2,level - 1)) !=0)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Values below 100 are single-player level numbers, and their bit and item lock are handled
	/// like CompareLevelIsLock. Values from 101 upward are multiplayer rooms. For example, 103
	/// becomes index 2: locker 2 is destroyed, its flag is cleared, and 4 is added to mS.
	/// </summary>
	public void UnlockLevel(int i_Level)
	{
		if(i_Level < 2)
		{
			Debug.LogError("Level Wrong , info talsalio .");
			return;
		}
		if(i_Level < 100)
		{
			if(!hash_LevelItem.ContainsKey(i_Level))
			{
				Debug.LogError("Key Wrong , info talsalio .");
			}
			GameObject go_temp = hash_LevelItem[i_Level] as GameObject;
			if(go_temp.GetComponent<HallSingleLevelItem>())
			{
				cls_PlayerData.GetPlayerData().GetLevelLockStatus().sS += (int)Math.Pow(2,(i_Level - 3));
				go_temp.GetComponent<HallSingleLevelItem>().DestoyLock();
			}
			else
			{
				Debug.LogError("Key Wrong , info talsalio .");
			}
		}
		else
		{
			// The 101 offset matches the codes sent by the SendMessageToUnlockMutiLevel methods,
			// so 101 to 105 map to indices 0 to 4.
			i_Level -= 101;
			Destroy(go_MutiLevelItemLockers[i_Level]);
			b_MutiLevelLockStatus[i_Level] = false;
			cls_PlayerData.GetPlayerData().GetLevelLockStatus().mS += (int)Math.Pow(2,i_Level);
		}
	}

	/// <summary>
	/// Maps a display slot to a level index, and each of 0 to 9 appears once. For example, slot 4
	/// gives level index 2, which UpdateLevelInfo shows as level 3. Out-of-range input logs an
	/// error and returns 0.
	/// </summary>
	public static int GetTruelyLevel(int a)
	{
		switch(a)
		{
		case 0:return 0;
		case 1:return 1;
		case 2:return 3;
		case 3:return 4;
		case 4:return 2;
		case 5:return 6;
		case 6:return 7;
		case 7:return 5;
		case 8:return 8;
		case 9:return 9;
		default:
			Debug.LogError("No this level ! info talsalio .");
			return 0;
		}
	}

	/// <summary>
	/// Slots 0 and 1 are skipped, so eight items are spawned for slots 2 to 9. Each one stores the
	/// level index plus 1 as its level number.
	/// </summary>
	void UpdateLevelInfo()
	{
		for(int i = 0; i < 10; i++)
		{
			if(i == 0 || i == 1)continue;

			GameObject go_temp = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_Hall_SingelLevelItem"));	
			go_temp.transform.parent =  m_SingleMode.transform;
			// Items sit 210 units apart, starting at -315. Slot 2 is at x=-315, and slot 9 is at
			// -315+210*7 = 1155.
			go_temp.transform.localPosition = new Vector3(-315 + 210 * (i - 2),-50,0);
			go_temp.transform.localScale = Vector3.one;
			go_temp.name = "UI_Hall_SingelLevelItem";
			go_temp.GetComponent<HallSingleLevelItem>().m_Hall = this;
			int level = (int)GetTruelyLevel(i);
			go_temp.GetComponent<HallSingleLevelItem>().i_Level = level + 1;
			go_temp.GetComponent<HallSingleLevelItem>().i_Order = i + 1;
			go_temp.GetComponent<HallSingleLevelItem>().m_bg.GetComponent<UISprite>().spriteName = (level + 1).ToString();
			go_temp.GetComponent<HallSingleLevelItem>().m_label_levelName.text = m_levelName[level];
			// The item keeps this prompt text, with the price and name looked up by level index,
			// so its lock can offer the purchase later.
			go_temp.GetComponent<HallSingleLevelItem>().s_LockedText = "是否花费" + i_UnlockMoney[level].ToString() + "金币解锁" + m_levelName[level] + "模式?";

			if(CompareLevelIsLock(level + 1, true))
			{
				go_temp.GetComponent<HallSingleLevelItem>().DestoyLock();
			}
			// A repeated level number would mean GetTruelyLevel returned a duplicate. In that case
			// the first item stays registered and the error is logged.
			if(!hash_LevelItem.ContainsKey(level + 1))
			{
				hash_LevelItem.Add(level + 1,go_temp);
			}
			else
			{
				Debug.LogError("Hashkey wrong ! info talsalio .");
			}
		}
	}
	
	/// <summary>
	/// While the left button is held over an arrow collider within 500 units, the strip slides at
	/// 500 units per second. It moves toward x=0 for the left arrow and toward x=-835 for the right
	/// arrow.
	/// </summary>
	void CheckMoveButton()
	{
		if(Input.GetMouseButton(0))
		{
			RaycastHit hit;
			
			Ray ray = m_Camera.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray,out hit,500))
			{
				if(hit.transform.tag == "ButtonLeftRotation" && m_SingleMode.activeSelf) //向左按钮
				{
						float p = m_SingleMode.transform.localPosition.x < 0?m_SingleMode.transform.localPosition.x + Time.deltaTime * 500:0;
						m_SingleMode.transform.localPosition = new Vector3(p,m_SingleMode.transform.localPosition.y,m_SingleMode.transform.localPosition.z);
					// The clip range's x is set to the negative of the panel's x, so the visible
					// window stays put on screen while the content slides under it.
					m_SingleMode.transform.GetComponent<UIPanel>().clipRange = new Vector4(-p,m_SingleMode.transform.GetComponent<UIPanel>().clipRange.y,m_SingleMode.transform.GetComponent<UIPanel>().clipRange.z,m_SingleMode.transform.GetComponent<UIPanel>().clipRange.w);
				}
				else
				{

				}

				if(hit.transform.tag == "ButtonRightRotation" && m_SingleMode.activeSelf) //向右按钮
				{
						float p = m_SingleMode.transform.localPosition.x > -835?m_SingleMode.transform.localPosition.x - Time.deltaTime * 500:-835;
						m_SingleMode.transform.localPosition = new Vector3(p,m_SingleMode.transform.localPosition.y,m_SingleMode.transform.localPosition.z);
					m_SingleMode.transform.GetComponent<UIPanel>().clipRange = new Vector4(-p,m_SingleMode.transform.GetComponent<UIPanel>().clipRange.y,m_SingleMode.transform.GetComponent<UIPanel>().clipRange.z,m_SingleMode.transform.GetComponent<UIPanel>().clipRange.w);
				}
				else
				{
					
				}
			}
		}
	}

	/// <summary>
	/// Jumps whichever tab is active straight to its left end, using the same position and clip
	/// pairing as the held-arrow scroll.
	/// </summary>
	public void LeftButton()
	{
		if(m_SingleMode.activeSelf)
		{
			m_SingleMode.transform.localPosition = new Vector3(0,m_SingleMode.transform.localPosition.y,m_SingleMode.transform.localPosition.z);
			m_SingleMode.transform.GetComponent<UIPanel>().clipRange = new Vector4(0,m_SingleMode.transform.GetComponent<UIPanel>().clipRange.y,m_SingleMode.transform.GetComponent<UIPanel>().clipRange.z,m_SingleMode.transform.GetComponent<UIPanel>().clipRange.w);
		}
		else
		{
			m_MutiMode.transform.localPosition = new Vector3(0,m_MutiMode.transform.localPosition.y,m_MutiMode.transform.localPosition.z);
			m_MutiMode.transform.GetComponent<UIPanel>().clipRange = new Vector4(0,m_MutiMode.transform.GetComponent<UIPanel>().clipRange.y,m_MutiMode.transform.GetComponent<UIPanel>().clipRange.z,m_MutiMode.transform.GetComponent<UIPanel>().clipRange.w);
		}
	}

	public void RightButton()
	{
		if(m_SingleMode.activeSelf)
		{
			// The single-player strip's right end is -835, the same limit the held-arrow scroll
			// uses. The multiplayer list below stops at -200.
			m_SingleMode.transform.localPosition = new Vector3(-835,m_SingleMode.transform.localPosition.y,m_SingleMode.transform.localPosition.z);
			m_SingleMode.transform.GetComponent<UIPanel>().clipRange = new Vector4(835,m_SingleMode.transform.GetComponent<UIPanel>().clipRange.y,m_SingleMode.transform.GetComponent<UIPanel>().clipRange.z,m_SingleMode.transform.GetComponent<UIPanel>().clipRange.w);
		}
		else
		{
			m_MutiMode.transform.localPosition = new Vector3(-200,m_MutiMode.transform.localPosition.y,m_MutiMode.transform.localPosition.z);
			m_MutiMode.transform.GetComponent<UIPanel>().clipRange = new Vector4(200,m_MutiMode.transform.GetComponent<UIPanel>().clipRange.y,m_MutiMode.transform.GetComponent<UIPanel>().clipRange.z,m_MutiMode.transform.GetComponent<UIPanel>().clipRange.w);
		}
	}

	public void ChangeToSingleMode()
	{
		// Acts only when the checkbox is now checked, so only the tab being selected applies its
		// state.
		if(m_SingleModeButton.GetComponent<UICheckbox>().isChecked)
		{
			// While the multiplayer intro is pending, and the guide step check allows it,
			// switching back to single-player closes that intro and locks dragging again.
			if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention &&
			   GlobalController.GetThis().m_TechingInfo.b_CollectCoinFristIn &&
			   !GlobalController.GetThis().m_TechingInfo.b_DieDieLeFristDone &&
			   (GlobalController.m_CurrentGameSettings.i_NewGuideStep - 1) != 20)
			{
				HallManager.shareInstance.GetComponent<UI_HallNewGuideManager>().Step_CloseNewModeInfo();
				m_SingleMode.GetComponent<UIDraggablePanel>().enabled = false;
			}

			// This value is read again by Start the next time the screen opens.
			HallManager.i_HallGameMode = 1;
			m_SingleMode.SetActive(true);
			m_MutiMode.SetActive(false);
			m_ButtonEffect11.SetActive(false);
			m_ButtonEffect21.SetActive(true);
			m_ButtonEffect12.SetActive(true);
			m_ButtonEffect22.SetActive(false);
		}
	}

	public void ChangeToMutiMode()
	{
		if(m_MutiModeButton.GetComponent<UICheckbox>().isChecked)
		{
			if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention &&
			   !GlobalController.GetThis().m_TechingInfo.b_DieDieLeFristDone)
			{
				HallManager.shareInstance.GetComponent<UI_HallNewGuideManager>().Step_ArrowPointToDieDieLeIcon();
			}

			HallManager.i_HallGameMode = 2;
			m_SingleMode.SetActive(false);
			m_MutiMode.SetActive(true);
			m_ButtonEffect11.SetActive(true);
			m_ButtonEffect21.SetActive(false);
			m_ButtonEffect12.SetActive(false);
			m_ButtonEffect22.SetActive(true);
		}
	}

	/// <summary>
	/// Reinitialises the hall through the object named HallManager when it exists, then destroys
	/// this screen's own object.
	/// </summary>
	public void BackToHall()
	{
		GlobalController.GetThis().PlayUICommonSoundReturn();
		UICamera.ResetEnableCamera();
		GameObject go_temp = GameObject.Find("HallManager");
		if(go_temp)
		{
			go_temp.GetComponent<HallManager>().InitGameHall();
		}
		Destroy(this.gameObject);
	}

	/// <summary>
	/// The level name must be stored before the scene load, because the SinglePlay scene is loaded
	/// right after and that value is set only here.
	/// </summary>
	public void LoadSingleModeLevel(string level)
	{
		UICamera.ResetEnableCamera();
		GlobalController.GetThis().SetLoadLevelName(level);
		Application.LoadLevel("SinglePlay");
	}

	public void SendMessageToUnlockMutiLevel1()
	{
		// The codes 101 to 105 are the same numbers UnlockLevel maps to multiplayer room indices 0
		// to 4.
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageUnlockLevel(101);
	}

	public void SendMessageToUnlockMutiLevel2()
	{
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageUnlockLevel(102);
	}

	public void SendMessageToUnlockMutiLevel3()
	{
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageUnlockLevel(103);
	}

	public void SendMessageToUnlockMutiLevel4()
	{
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageUnlockLevel(104);
	}
	
	public void SendMessageToUnlockMutiLevel5()
	{
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageUnlockLevel(105);
	}
	
	public void RequestJoinRoom1()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();

		if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention &&
		   !GlobalController.GetThis().m_TechingInfo.b_ClickMultiMode)
		{
			GlobalController.GetThis().m_TechingInfo.b_ClickMultiMode = true;
			GlobalController.GetThis().SaveTechingInfo();
		}

		// The guide settings are read once here and then changed below when the first-entry prompt
		// is shown.
		TechingLevelConfiguration t_TechingConfiguration = GlobalController.GetThis().m_TechingInfo;

		// For a locked first room, the prompt quotes 100 coins and names
		// SendMessageToUnlockMutiLevel1 as the method to call.
		if(b_MutiLevelLockStatus[0])
		{
			GameObject newMessageBox_1 = Instantiate(Resources.Load("Prefabs/UI/UI_YesOrNoMessageBox")) as GameObject;
			newMessageBox_1.GetComponent<UI_YesOrNoMessageBox>().Init("是否花费" + 100 + "金币解锁叠叠乐模式?",this.gameObject,"SendMessageToUnlockMutiLevel1",null,string.Empty);
		}
		else
		{
			if(!t_TechingConfiguration.b_DieDieLeFristIn)
			{
				GameObject go_MessageBox = Instantiate(Resources.Load("Prefabs/UI/UI_YesOrNoMessageBox")) as GameObject;
				go_MessageBox.GetComponent<UI_YesOrNoMessageBox>().Init("这是你第一次进入叠叠乐多人联网，是否需要进入新手引导了解规则？",gameObject,"JoinDeiDeiLeNewGuide",gameObject,"JoinRoom1");
				// The flag is set and saved as the prompt is shown, not after the answer, so the
				// prompt appears once.
				t_TechingConfiguration.b_DieDieLeFristIn = true;
				GlobalController.GetThis().SaveTechingInfo();
			}
			else
			{
				JoinRoom1();
			}
		}
	}

	public void JoinRoom1()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();

		GlobalController.GetThis().SetLoadLevelName("Level_1");
		UI_Challenge.ShowChallenge("Level_1", false);
	}

	/// <summary>
	/// Starts the guide by loading Level_94 into the SinglePlay scene, as LoadSingleModeLevel does.
	/// </summary>
	public void JoinDeiDeiLeNewGuide()
	{
		UICamera.ResetEnableCamera();
		GlobalController.GetThis().SetLoadLevelName("Level_94");
		Application.LoadLevel("SinglePlay");
	}
	
	public void RequestJoinRoom2()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();
		
		if(b_MutiLevelLockStatus[1])
		{
			// A locked room 2 can be bought only once room 1's bit is set. Otherwise a system
			// message is shown and nothing else happens.
			if(!CompareLevelIsLock(1,false))
			{
				GameObject newMessageBox_2 = Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
				newMessageBox_2.GetComponent<UI_SystemMessgeBox>().SetMessageBox("系统提示","请先解锁叠叠乐模式", string.Empty, string.Empty);
				return;
			}
			GameObject newMessageBox_1 = Instantiate(Resources.Load("Prefabs/UI/UI_YesOrNoMessageBox")) as GameObject;
			newMessageBox_1.GetComponent<UI_YesOrNoMessageBox>().Init("是否花费" + 300 + "金币解锁红色之争模式?",this.gameObject,"SendMessageToUnlockMutiLevel2",null,string.Empty);
		}
		else
		{
			GlobalController.GetThis().SetLoadLevelName("Level_2");
			UI_Challenge.ShowChallenge("Level_2", false);
		}
	}
	
	public void RequestJoinRoom3()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();
		
		if(b_MutiLevelLockStatus[2])
		{
			// Room 3 requires the bit for multiplayer room 2 before offering its 300-coin unlock.
			if(!CompareLevelIsLock(2,false))
			{
				GameObject newMessageBox_2 = Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
				newMessageBox_2.GetComponent<UI_SystemMessgeBox>().SetMessageBox("系统提示","请先解锁芒果家族模式", string.Empty, string.Empty);
				return;
			}
			GameObject newMessageBox_1 = Instantiate(Resources.Load("Prefabs/UI/UI_YesOrNoMessageBox")) as GameObject;
			newMessageBox_1.GetComponent<UI_YesOrNoMessageBox>().Init("是否花费" + 300 + "金币解锁踢足球模式?",this.gameObject,"SendMessageToUnlockMutiLevel3",null,string.Empty);
		}
		else
		{
			GlobalController.GetThis().SetLoadLevelName("Level_3");
			UI_Challenge.ShowChallenge("Level_3", false);
		}
	}
	
	public void RequestJoinRoom4()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();
		
		if(b_MutiLevelLockStatus[3])
		{
			// Room 4 also tests the bit for multiplayer room 2 before the purchase prompt.
			if(!CompareLevelIsLock(2,false))
			{
				GameObject newMessageBox_2 = Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
				newMessageBox_2.GetComponent<UI_SystemMessgeBox>().SetMessageBox("系统提示","请先解锁红色之争模式", string.Empty, string.Empty);
				return;
			}
			GameObject newMessageBox_1 = Instantiate(Resources.Load("Prefabs/UI/UI_YesOrNoMessageBox")) as GameObject;
			newMessageBox_1.GetComponent<UI_YesOrNoMessageBox>().Init("是否花费" + 300 + "金币解锁智取敌营模式?",this.gameObject,"SendMessageToUnlockMutiLevel4",null,string.Empty);
		}
		else
		{
			GlobalController.GetThis().SetLoadLevelName("Level_4");
			UI_Challenge.ShowChallenge("Level_4", false);
		}
	}
	
	public void RequestJoinRoom5()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();
		
		if(b_MutiLevelLockStatus[4])
		{
			// Room 5 requires the bit for multiplayer room 4. Once unlocked, the Level_5 name is
			// stored and the challenge view opens.
			if(!CompareLevelIsLock(4,false))
			{
				GameObject newMessageBox_2 = Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
				newMessageBox_2.GetComponent<UI_SystemMessgeBox>().SetMessageBox("系统提示","请先解锁智取敌营模式", string.Empty, string.Empty);
				return;
			}
			GameObject newMessageBox_1 = Instantiate(Resources.Load("Prefabs/UI/UI_YesOrNoMessageBox")) as GameObject;
			newMessageBox_1.GetComponent<UI_YesOrNoMessageBox>().Init("是否花费" + 300 + "金币解锁一起送汉堡模式?",this.gameObject,"SendMessageToUnlockMutiLevel5",null,string.Empty);
		}
		else
		{
			GlobalController.GetThis().SetLoadLevelName("Level_5");
			UI_Challenge.ShowChallenge("Level_5", false);
		}
	}
}
