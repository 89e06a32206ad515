/*
 * Runs the hall mission panel. Start registers the shared instance and asks the network for the
 * mission list. ShowMissionList, once called, reads the saved mission definitions JSON into
 * m_HashMission, keyed by mission id. Tab toggles reach OnActivate, which builds the teaching list
 * locally. For the chapter and achievement tabs it requests the player's progress with a type code
 * (4 or 3) when definitions are loaded, and shows a waiting row otherwise. Progress arrives in
 * UpdateMissionList, which reads the first entry's definition type to pick chapter or achievement
 * rendering. i_CharpterId, set while rendering, feeds the open and reward requests.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using JsonFx.Json;
//拥有任务UI 的管理系统
public class HallMissionManager : MonoBehaviour {
	//用于存放 物体 面板 存放任务
	public GameObject Panel_MissionList;
	public GameObject TechMission;
	public GameObject DailyMission;
	public GameObject Achievement;
	//用于存放 教程模式的文字
	public string[] s_LevelName;
	public string[] s_Item1;
	public string[] s_Item2;
	public string[] s_Level;
	public string[] s_SpriteName;
	//UI_Label 用于描述 任务和奖励
	public UILabel label_Descript;
	public UILabel label_Reward;

	/// <summary>
	/// Assigned in Start rather than Awake, so GetThis returns null until this object's Start has
	/// run.
	/// </summary>
	private static HallMissionManager shareInstance;
	public GameObject go_BeginChapter;
	public UILabel label_BeginTitle;
	public UILabel label_BeginDescipt;
	public UILabel label_BeginReward;
	/// <summary>
	/// Zero means no chapter is remembered; it is set from the first progress entry only when that
	/// entry's state is 3 or 1, and OpenChapter and FinishChapterGetReward refuse to send while it
	/// is still zero.
	/// </summary>
	private int i_CharpterId = 0;

	public GameObject go_FinishChapter;
	public UILabel label_FinishTitle;
	public UILabel label_FinsihDescript;
	public UILabel label_FinishReward;
	public GameObject go_FinishChapter2;
	public UILabel label_FinishChapter2Money;
	public UILabel label_FinishChapter2Exp;
	public GameObject go_CoinIcon;
	public UILabel label_ChapaterName;

	public static HallMissionManager GetThis()
	{
		return shareInstance;
	}

	void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{
		shareInstance = this;
		b_LoadingHashData = true;
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestMissionList();

		UICamera.SetEnableCameraByTag("Camera_Mission");

		// for new player process
		if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention && GlobalController.m_CurrentGameSettings.i_NewGuideStep == 11)
		{
			// The guide step is shown only when the new-player flag is set and the stored step is
			// exactly 11.
			HallManager.shareInstance.m_NewGuideUI.ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
		}
	}

	// to assure the 3D camera is destoryed
	void OnDestroy()
	{
		// Leaving the panel by any route restores the UI camera that Start switched to
		// Camera_Mission.
		UICamera.ReturnBackUICamera();
	}

	public void ShowMissionList()
	{
		string path = Application.persistentDataPath + FileData.FileData_任务文档;
		
		
		FileInfo t = new FileInfo(path);
		if(t.Exists)
		{
			string jsonText  = System.IO.File.ReadAllText(path);
			MSG_MissionList missionList  = JsonReader.Deserialize<MSG_MissionList>(jsonText);
			// Hashtable.Add throws on a duplicate key, so each missionId may appear once in the
			// file and this load can only run once per instance without clearing m_HashMission
			// first.
			if(missionList.mList != null && missionList.mList.Count > 0)
			{
				for(int i = 0;i<missionList.mList.Count;i++)
				{
					m_HashMission.Add(missionList.mList[i].missionId,missionList.mList[i]);
				}
				
				b_LoadingHashData = false;
				// With definitions loaded, the chapter tab is requested straight away instead of
				// showing the waiting row.
				ShowChapterMission();
			}
			else
			{
				Debug.Log("Empty File Or Wrong File !");
			}
		}
		else
		{
			Debug.Log("No Mission List File !");
		}
	}

	public void ShowTechMission()
	{
		ClearItem();
		label_Descript.text = "教学描述";
		label_Reward.text = string.Empty;
		TechingLevelConfiguration t_Config = GlobalController.GetThis().m_TechingInfo;
		// The arrays are parallel: s_Item1, s_Level, s_SpriteName and t_Config.status are indexed
		// by the same i, so each must be at least as long as s_LevelName.
		for(int i = 0;i < s_LevelName.Length;i ++)
		{
			GameObject go  = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Item_TeachingMode"));
			go.GetComponent<Item_TeachingMode>().SetTeachingItemInfo(s_LevelName[i],s_Item1[i],s_Level[i],t_Config.status[i],s_SpriteName[i]);
			go.transform.parent = Panel_MissionList.transform;
			go.transform.localScale = Vector3.one;
			// Rows are stacked 90 units apart, so the third teaching row (i = 2) sits at y = -180.
			go.transform.localPosition = new Vector3(0,-90*i,0);
			go.name = "UI_MissionItem";
		}
	}
	
	public void ShowChapterMission()
	{
		if(m_HashMission.Count > 0)
		{
			// Code 4 matches the definition type that UpdateMissionList treats as a chapter;
			// ShowAchievement sends 3 for the other branch.
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestMyMissionInfo(4);
		}
		else 
		{
			ShowMissHaveNotInit();
		}
	}
	
	public void ShowAchievement()
	{
		if(m_HashMission.Count > 0)
		{
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestMyMissionInfo(3);
		}
		else 
		{
			ShowMissHaveNotInit();
		}
	}
	
	public void OpenChapter()
	{
		if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention)
		{
			GameObject go = GameObject.Find("UI_Hall_Mission/Camera/Anchor/Panel_NewGuideStep_ForceOpenChapter");
			if(go)
			{
				// Removes the forced open-chapter guide overlay so it does not stay over the panel
				// once the player has pressed the button.
				Destroy(go);
			}
		}
		
		if(i_CharpterId != 0)
		{
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageOpenChapter(i_CharpterId);
		}
		else 
		{
			Debug.Log("Open false , cause id not init ! please check .");
		}
	}


	
	/// <summary>
	/// Called after the server confirms the chapter opened; re-requesting progress redraws the
	/// panel in its new state.
	/// </summary>
	public void ChapterOpenSucess()
	{
		ShowChapterMission();
	}
	
	public void FinishChapterGetReward()
	{
		if(i_CharpterId != 0)
		{
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestMissionReward(i_CharpterId);
		}
		else 
		{
			Debug.Log("Open false , cause id not init ! please check .");
		}
	}
	
	public void FinishChapterDone()
	{
		go_FinishChapter.SetActive(false);
		go_FinishChapter2.SetActive(true);
		// Invoke finds the method by its string name, so renaming ShowChapterMission would
		// silently stop this delayed refresh three seconds later.
		Invoke("ShowChapterMission",3.0f);
	}
	
	
	//用于更新UI 任务列表。
	public void UpdateMissionList(MissionList missionList)
	{
		go_FinishChapter.SetActive(false);
		go_FinishChapter2.SetActive(false);
		go_BeginChapter.SetActive(false);
		
		// The list must be non-empty and its first mId must exist in m_HashMission; an unknown id
		// makes this line throw before any panel is built.
		int type = ((MSG_Mission)m_HashMission[missionList.list[0].mId]).type;

		if(type == 4)
		{
			UpdateChapterMission(missionList);
		}
		else
		{
			UpdateAchievement(missionList);
		}

	}
	
	/// <summary>
	/// Updates the chapter mission.
	/// </summary>
	/// <param name="missionList">Mission list.</param>
	public void UpdateChapterMission(MissionList missionList)
	{
		ClearItem();
		
		if(label_ChapaterName)
		{
			// The chapter name is the text before the first '|' in missionDescrib, so
			// "Forest|Collect items" gives "Forest".
			label_ChapaterName.text = ((MSG_Mission)m_HashMission[missionList.list[0].mId]).missionDescrib.Split('|')[0];
		}
		
		// The first entry's state picks the view: 3 shows the begin-chapter panel, 1 shows the
		// finish panel, and any other value lists the chapter's missions.
		if(missionList.list[0].s == 3)
		{
			
			go_BeginChapter.SetActive(true);
			string[] s = ((MSG_Mission)m_HashMission[missionList.list[0].mId]).missionDescrib.Split('|');
			
			label_BeginTitle.text = s[0];
			// Without a '|' the description label is not written and keeps whatever text it had
			// before.
			if(s.Length >= 2)
			{
				label_BeginDescipt.text = s[1];
			}
			label_BeginReward.text = "经验：" + ((MSG_Mission)m_HashMission[missionList.list[0].mId]).missionRewards.exp
				+ "\n金钱：" + ((MSG_Mission)m_HashMission[missionList.list[0].mId]).missionRewards.jb;
			// Remembered so that the begin panel's button can send OpenChapter for this chapter.
			i_CharpterId = missionList.list[0].mId;
		}
		else if(missionList.list[0].s == 1)
		{
			go_FinishChapter.SetActive(true);
			string[] s = ((MSG_Mission)m_HashMission[missionList.list[0].mId]).missionDescrib.Split('|');
			
			label_FinishTitle.text = s[0];
			if(s.Length >= 2)
			{
				label_FinsihDescript.text = s[1];
			}
			label_FinishReward.text = "经验：" + ((MSG_Mission)m_HashMission[missionList.list[0].mId]).missionRewards.exp
				+ "\n金钱：" + ((MSG_Mission)m_HashMission[missionList.list[0].mId]).missionRewards.jb;
			// Remembered so that FinishChapterGetReward requests the reward for this chapter.
			i_CharpterId = missionList.list[0].mId;
		}
		else
		{
			label_Descript.text = "任务描述";
			label_Reward.text = "奖励";
			Object obj = Resources.Load("Prefabs/UI/UI_MissionItem");
			int index = 0;
			// Entry 0 already supplied the chapter name and state, so rows start at 1, and only
			// entries whose definition type is 4 get a row.
			for(int i = 1; i < missionList.list.Count; i ++)
			{				
				if(((MSG_Mission)m_HashMission[missionList.list[i].mId]).type == 4)
				{
					GameObject go  = (GameObject)GameObject.Instantiate(obj);
					go.transform.parent = Panel_MissionList.transform;
					// index counts only rows actually created, so skipped entries leave no gaps:
					// the rows fall at y = 25, -65, -155 and so on.
					go.transform.localPosition = new Vector3(0,25 - 90 * index,-2);
					go.transform.localScale = Vector3.one;
					go.name = "UI_MissionItem";
					
					MSG_Mission mission = (MSG_Mission)m_HashMission[missionList.list[i].mId];
					MissionItem missionItem = go.GetComponent<MissionItem>();
					missionItem.InitMisionItem(mission,missionList.list[i]);
					// MissionGetReward uses this table to route a reward to a visible row; a
					// duplicate missionId in one list would throw here.
					hash_MissionItem.Add(mission.missionId,missionItem);
					index ++;
				}
			}
		}
	}


	 /// <summary>
	 /// Rows currently on screen, keyed by missionId; ClearItem empties it together with the row
	 /// objects.
	 /// </summary>
	 private Hashtable hash_MissionItem = new Hashtable();
	 /// <summary>
	 /// Mission definitions from the saved JSON, keyed by missionId; every mId that arrives in
	 /// progress lists must be found here.
	 /// </summary>
	 private Hashtable m_HashMission = new Hashtable();
	 private bool b_LoadingHashData = false;
	
	/// <summary>
	/// Updates the achievement.
	/// </summary>
	/// <param name="missionList">Mission list.</param>
	public void UpdateAchievement(MissionList missionList)
	{
		ClearItem();
		label_Descript.text = "任务描述";
  		label_Reward.text = "奖励";
		int index = 0;
		Object obj = Resources.Load("Prefabs/UI/UI_MissionItem");
		for(int i = 0; i < missionList.list.Count; i ++)
		{
			// An entry is listed unless its state is 2 and its type is not 3. For example, a
			// type-3 entry in state 2 still appears, while a type-4 entry in state 2 is hidden.
			if((missionList.list[i].s != 2) ||
			   (((MSG_Mission)m_HashMission[missionList.list[i].mId]).type == 3))
			{
				GameObject go  = (GameObject)GameObject.Instantiate(obj);
				go.transform.parent = Panel_MissionList.transform;
				go.transform.localPosition = new Vector3(0,25 - 90 * index,-2);
				go.transform.localScale = Vector3.one;
				go.name = "UI_MissionItem";
				
				MSG_Mission mission = (MSG_Mission)m_HashMission[missionList.list[i].mId];
				MissionItem missionItem = go.GetComponent<MissionItem>();
				missionItem.InitMisionItem(mission,missionList.list[i]);
				hash_MissionItem.Add(mission.missionId,missionItem);
				index ++;
			}
		}
	}
	/// <summary>
	/// Placeholder shown while definitions are not loaded; it is named UI_MissionItem so that the
	/// next ClearItem removes it.
	/// </summary>
	public void ShowMissHaveNotInit()
	{
		ClearItem();
		label_Descript.text = "任务描述";
  		label_Reward.text = "奖励";
		Object obj = Resources.Load("Prefabs/UI/UI_MissionWaitingNetworkItem");
		GameObject go  = (GameObject)GameObject.Instantiate(obj);
		go.transform.parent = Panel_MissionList.transform;
		go.transform.localPosition = new Vector3(0,25,-2);
		go.transform.localScale = Vector3.one;
		go.name = "UI_MissionItem";
	}
	
	/// <summary>
	/// 任务领奖接口，按任务id领取当前任务奖励
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void MissionGetReward(int id)
    {
		//已领取任务奖励
		if(hash_MissionItem.ContainsKey(id))
		{
			((MissionItem)hash_MissionItem[id]).MissionGetReward(string.Empty);
		}
		//新手任务奖励
		else
		{
			// Ids without a visible row are handled here, building the text for the
			// chapter-finished popup from the definition's rewards.
			string expString = string.Empty;
			string moneyString = string.Empty;

			// Experience takes priority: item names are listed only when exp is 0. Each name is
			// looked up in the shop table by propId, and names are joined with newlines.
			if(((MSG_Mission)m_HashMission[id]).missionRewards.exp > 0)
			{
				expString = "+" + ((MSG_Mission)m_HashMission[id]).missionRewards.exp.ToString() + "经验";
			}
			else if(((MSG_Mission)m_HashMission[id]).missionRewards.missionPropAward.Count > 0)
			{
				for(int i = 0; i < ((MSG_Mission)m_HashMission[id]).missionRewards.missionPropAward.Count; i++)
				{
					if(expString != string.Empty)
					{
						expString = expString + "\n";
					}
					expString = expString + ((MSG_Commodity)ShopUI.GetShopPropHashTable()[((MSG_Mission)m_HashMission[id]).missionRewards.missionPropAward[i].propId]).propName;
				}
			}
			
			if(((MSG_Mission)m_HashMission[id]).missionRewards.jb > 0)
			{
				moneyString = "+ " + ((MSG_Mission)m_HashMission[id]).missionRewards.jb.ToString();
			}

			label_FinishChapter2Exp.text = expString;
			label_FinishChapter2Money.text = moneyString;

			// Nothing in this class turns the coin icon back on once it has been hidden.
			if(moneyString == string.Empty)
			{
				go_CoinIcon.SetActive(false);
			}

			// The message box is given this object and the method name FinishChapterDone, which
			// switches to the second finish panel.
			GameObject Go = GameObject.Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
			Go.GetComponent<UI_SystemMessgeBox>().SetMessageBox(string.Empty,"领奖成功！",
			                                                    gameObject ,"FinishChapterDone");
		}
    }
	
	public void OnActivate(bool active)
	{
		if(active)
		{
			// The first checked tab in the order teaching, chapter, achievement decides what is
			// shown.
			if(TechMission.GetComponent<UICheckbox>().isChecked)
			{
				Debug.Log("Tech Mission");
				ShowTechMission();
			}
			else if(DailyMission.GetComponent<UICheckbox>().isChecked)
			{
				Debug.Log("Daily Mission");
				ShowChapterMission();
			}
			else if(Achievement.GetComponent<UICheckbox>().isChecked)
			{
				Debug.Log("Achievement");
				ShowAchievement();
			}
			// Scrolls the list back to the top after its content has been replaced.
			Panel_MissionList.GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0;
		}
	}

	public void ButtonReturn()
	{
        GlobalController.GetThis().PlayUICommonSoundReturn();

        // assure the 3D camera being destoryed correctly
		UICamera.ReturnBackUICameraEX();

		// HallManager is found by object name; if it is absent, the hall is not reinitialised but
		// this panel is still destroyed.
		GameObject result = GameObject.Find("HallManager");
		if(result)
		{
			result.GetComponent<HallManager>().InitGameHall();
		}
		Destroy(gameObject);
	}
	
	void ClearItem()
	{
		
		if(go_BeginChapter.activeSelf == true)
		{
			go_BeginChapter.SetActive(false);
		}
		if(hash_MissionItem.Count > 0)
		{
			hash_MissionItem.Clear();
		}
		// Only children named UI_MissionItem are removed, and every row and placeholder this class
		// creates is given that name. Destroy is deferred to the end of the frame, so the old rows
		// still exist while new ones are added in the same frame.
		foreach(Transform child in Panel_MissionList.transform)
		{
			if(child.name == "UI_MissionItem")
			{
				Destroy(child.gameObject);
			}
		}
	}
}
