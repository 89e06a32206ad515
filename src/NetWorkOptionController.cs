/*
 * The in-game options panel loads volume, control-type and language settings from GlobalController
 * into its sliders and checkboxes, and writes each change back through GlobalController. Awake
 * switches UI cameras to this panel's tag and fills the controls. Start turns the joystick off,
 * shows the help button only in the SinglePlay scene and may show a new-player guide step. The
 * checkbox handlers scan their groups and apply every checked index. OnDestroy restores camera
 * rotation and calls UICamera.ReturnBackUICamera.
 */
using UnityEngine;


public class NetWorkOptionController : MonoBehaviour
{
	public GameObject m_slider_effect;							//音效调节控制
	public GameObject m_slider_music;
	public GameObject[] m_ControlCheck;
	public GameObject[] m_isShowNewPlayerMention;
	public GameObject changeGO;		//改变布局的索引

	public GameObject panal1;									//选项面板
	public GameObject panal2;									//图片面板

	public GameObject go_GameHelpButton;

	private static System.Collections.Generic.Dictionary<string, int> dq = null;
	
	#region Method
	void Awake()
	{
		UICamera.SetEnableCameraByTag("Camera_Panel_Option");
		InitialOption();
	}

	void Start () 
	{
		// Stops joystick input while the options panel is open.
		JoyStickController.SetJoyStickEnable(false);

		if(Application.loadedLevelName == "SinglePlay")
		{
			go_GameHelpButton.SetActive(true);
		}else{
			go_GameHelpButton.SetActive(false);
		}
		
		//新手提示
		if(GlobalController.m_CurrentGameSettings.b_NewPlayerMention)
		{
			// Only guide step 103 is handed to the guide manager on this object; any other step
			// does nothing here.
			if(GlobalController.m_CurrentGameSettings.i_NewGuideStep == 103)
			{
				if(GetComponent<UI_HallNewGuideManager>())
					GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
				else
					Debug.LogError("New Guide Manager Not Found ! Info jdoe . ");
				return;
			}
		}
		
	}
	void OnDestroy()
	{
		//恢复摄像机
		if(Camera.main && Camera.main.GetComponent<CameraController>())
		{
			Camera.main.GetComponent<CameraController>().b_TouchRotateCam = true;
		}
		
		//恢复UI控制
		UICamera.ReturnBackUICamera();
	}
	
	//初始化，加载配置信息，并初始化按钮信息
	void InitialOption()
	{	
		// Every control below reads GlobalController.m_CurrentGameSettings, so it must already be
		// loaded when Awake runs.
		if(GlobalController.GetThis().gameObject)
		{
			print ("InitialOption"+GlobalController.m_CurrentGameSettings.b_NewPlayerMention);
			m_slider_effect.GetComponent<UISlider>().sliderValue=GlobalController.m_CurrentGameSettings.f_SoundVolume;
			m_slider_music.GetComponent<UISlider>().sliderValue=GlobalController.m_CurrentGameSettings.f_MusicVolume;

			// The checkbox whose index equals i_ControlType starts checked and the other three
			// unchecked; for example, type 2 checks index 2. A value outside 0 to 3 leaves all
			// four as authored.
			if(GlobalController.m_CurrentGameSettings.i_ControlType == 0)
			{
				m_ControlCheck[0].GetComponent<UICheckbox>().startsChecked=true;
				m_ControlCheck[1].GetComponent<UICheckbox>().startsChecked=false;
				m_ControlCheck[2].GetComponent<UICheckbox>().startsChecked=false;
				m_ControlCheck[3].GetComponent<UICheckbox>().startsChecked=false;
			}else if(GlobalController.m_CurrentGameSettings.i_ControlType == 1)
			{
				m_ControlCheck[1].GetComponent<UICheckbox>().startsChecked=true;
				m_ControlCheck[0].GetComponent<UICheckbox>().startsChecked=false;
				m_ControlCheck[2].GetComponent<UICheckbox>().startsChecked=false;
				m_ControlCheck[3].GetComponent<UICheckbox>().startsChecked=false;
			}else if(GlobalController.m_CurrentGameSettings.i_ControlType == 2)
			{
				m_ControlCheck[1].GetComponent<UICheckbox>().startsChecked=false;
				m_ControlCheck[0].GetComponent<UICheckbox>().startsChecked=false;
				m_ControlCheck[2].GetComponent<UICheckbox>().startsChecked=true;
				m_ControlCheck[3].GetComponent<UICheckbox>().startsChecked=false;
			}else if(GlobalController.m_CurrentGameSettings.i_ControlType == 3)
			{
				m_ControlCheck[1].GetComponent<UICheckbox>().startsChecked=false;
				m_ControlCheck[0].GetComponent<UICheckbox>().startsChecked=false;
				m_ControlCheck[2].GetComponent<UICheckbox>().startsChecked=false;
				m_ControlCheck[3].GetComponent<UICheckbox>().startsChecked=true;
			}

			// The m_isShowNewPlayerMention pair is used here for language: index 0 is checked for
			// EN, and index 1 for any other language.
			if(GlobalController.current_Language == Language.EN)
			{
				m_isShowNewPlayerMention[0].GetComponent<UICheckbox>().startsChecked=true;
				m_isShowNewPlayerMention[1].GetComponent<UICheckbox>().startsChecked=false;
			}else{
				m_isShowNewPlayerMention[1].GetComponent<UICheckbox>().startsChecked=true;
				m_isShowNewPlayerMention[0].GetComponent<UICheckbox>().startsChecked=false;
			}
		}
	}
	
	//更新控制方式选择
	public void OnControlChoice()
	{	
		// Every checked box calls UpdateControlChoice in index order, so if several were checked,
		// the highest index is applied last.
		for(int i=0;i<m_ControlCheck.Length;i++)
		{
			if(m_ControlCheck[i].GetComponent<UICheckbox>().isChecked)
			{
				UpdateControlChoice(i);
			}
		}
	}
	
	public void OnLangeuageChoice()
	{	
		// The same scan over the language pair: index 0 maps to EN and any other index to CN in
		// UpdateLanguageChoice.
		for(int i=0;i<m_isShowNewPlayerMention.Length;i++)
		{
			if(m_isShowNewPlayerMention[i].GetComponent<UICheckbox>().isChecked)
			{
				UpdateLanguageChoice(i);
			}
		}
	}
	
	void UpdateLanguageChoice(int id)
	{
		//更新程序中语言
		if(id == 0)
		{
			GlobalController.current_Language = Language.EN;
		}else{
			GlobalController.current_Language = Language.CN;
		}
		
		// The chosen language is saved before AutoAdapted is added to changeGO to reload the
		// layout.
		GlobalController.SaveLanguage(GlobalController.current_Language);
		
		changeGO.AddComponent<AutoAdapted>();
		changeGO.GetComponent<AutoAdapted>().SetIsLoadLanguageOrPosition(true,false);
	}
	
	//显示新手说明
	public void OnShowNewPlayer()
	{
		print ("OnShowNewPlayer");
		// Reads the same checkbox pair as the language choice; a checked index 0 turns the
		// new-player mention on, any other index turns it off.
		for(int i=0;i<m_isShowNewPlayerMention.Length;i++)
		{
			if(m_isShowNewPlayerMention[i].GetComponent<UICheckbox>().isChecked)
			{
				print( i+":"+m_isShowNewPlayerMention[i].GetComponent<UICheckbox>().isChecked);
				UpdateShowNewPlayerMention(i);
			}
		}
	}
	
	void UpdateControlChoice(int id)
	{
		// The tutorial prompt is offered once: switching from control type 1 to 0 before it was
		// asked opens a yes/no box wired to the two guide methods, and the asked flag is saved at
		// once. The control change below is applied whether or not the box appears.
		if(!GlobalController.GetThis().m_TechingInfo.b_AskToInGraveControlGuide && id == 0 && GlobalController.m_CurrentGameSettings.i_ControlType == 1)
		{
			GameObject go_YesOrNoMessageBoxTemplate = GameObject.Instantiate(Resources.Load("Prefabs/UI/UI_YesOrNoMessageBox")) as GameObject;
			go_YesOrNoMessageBoxTemplate.GetComponent<UI_YesOrNoMessageBox>().Init2 ("是否退出游戏，开始体感控制行走方向的教程?", gameObject,"BeginGravityControlGuide", gameObject,"CacelGravityControlGuide","确认","跳过教程");
			go_YesOrNoMessageBoxTemplate.transform.position=new Vector3(500f,500f,0f);

			GlobalController.GetThis().m_TechingInfo.b_AskToInGraveControlGuide = true;
			GlobalController.GetThis().SaveTechingInfo();
		}
		
		//更新程序中控制方式
		GlobalController.GetThis().ChangeGameControl(id);
		
		//更新角色中控制方式
		cls_Player.SetController();
	}

	//开始体感控制教程
	void BeginGravityControlGuide()
	{
		// Its name is passed to the yes/no box in UpdateControlChoice; it resets UI cameras,
		// stores Level_92 as the level to load and switches to the SinglePlay scene.
		UICamera.ResetEnableCamera();
		GlobalController.GetThis().SetLoadLevelName("Level_92");
		Application.LoadLevel("SinglePlay");
	}

	//取消体感控制教程
	void CacelGravityControlGuide()
	{
		//创建一个信息框
		UICamera.ResetEnableCamera();
		GameObject go_SystemMessgeBoxTemplate = GameObject.Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
		go_SystemMessgeBoxTemplate.GetComponent<UI_SystemMessgeBox>().SetMessageBox ("提示","体感操控教程可以在主界面的教程按钮内查看。",gameObject,string.Empty);
	}

	//更新是否显示新手模式信息
	void UpdateShowNewPlayerMention(int id)
	{
		GlobalController.GetThis().ChangeIsShowNewPlayerMention((id == 0)?true:false);
	}
	
	//更新音效
	public void UpdateSoundVolume(float f_Volume)
	{	
		Debug.Log(f_Volume);
		GlobalController.GetThis().UpdateSoundVolume(f_Volume);
	}
	
	//更新音量
	public void UpdateMusicVolume(float f_Volume)
	{
		
		Debug.Log(f_Volume);
		GlobalController.GetThis().UpdateMusicVolume(f_Volume);
	}

	//退出房间提示返回
	public void CallBackExistGame()
	{
		// panal1 is destroyed rather than hidden, so this object cannot switch back to the options
		// panel.
		Destroy(panal1);
		panal2.SetActive(true);
	}

	void OnCallBackCancel()
	{
		// Cancel resumes single play and closes the panel, but unlike CloseGameSettingList it does
		// not re-apply controls, save settings or reset UI cameras.
		if(Application.loadedLevelName == "SinglePlay")
		{
			SingleModeManager.GetThis().GetGameLoginc().GameStopAndContinue();
			Camera.main.GetComponent<CameraSinglePlay>().b_TouchRotateCam=true;
		}
		Destroy(gameObject);
	}

	//返回大厅
	void OnCallBackConfirm()
	{
		// In single play the panel is closed and then the Hall scene loads; otherwise a leave-room
		// request goes to the server.
		GlobalController.SaveSettings();
		CloseGameSettingList();

		if(Application.loadedLevelName == "SinglePlay")
		{
			Application.LoadLevel("Hall");
		}else{
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestLeaveRoom();
		}
	}
	
	public void CloseGameSettingList()
	{
		if(Application.loadedLevelName == "SinglePlay")
		{
			SingleModeManager.GetThis().GetGameLoginc().GameStopAndContinue();
			Camera.main.GetComponent<CameraSinglePlay>().b_TouchRotateCam=true;
		}
		
		// Re-applies the control type to the player, since UpdateControlChoice may have changed it
		// while the panel was open.
		cls_Player.SetController();	
		GlobalController.SaveSettings();
		UICamera.ResetEnableCamera();
		Destroy(gameObject);
	}	

	public void GameHelp()
	{
		string s_LevelHelp = string.Empty;
		// Only Level_3 to Level_10 have help text; any other level name, including an empty one,
		// gets the default message.
		switch(GlobalController.GetThis().GetLoadLevelName())
		{
			case "Level_3":
				s_LevelHelp = "叠加4个相同颜色的汉堡，将另一颜色汉堡变为宝箱，抢宝箱吧！";
				break;
			case "Level_4":
				s_LevelHelp = "在有限的时间内无限的吃金币";
				break;
			case "Level_5":
				s_LevelHelp = "拾取地上的汉堡并叠加起来";
				break;
			case "Level_6":
				s_LevelHelp = "把三个油漆桶推到指定光圈中";
				break;
			case "Level_7":
				s_LevelHelp = "叠加和你手上相同形状的汉堡";
				break;
			case "Level_8":
				s_LevelHelp = "来回多次搬运汉堡到到熊猫处";
				break;
			case "Level_9":
				s_LevelHelp = "保持手中汉堡平衡坚持走到终点";
				break;
			case "Level_10":
				s_LevelHelp = "拾取地上的汉堡并送回到熊猫处";
				break;
			default:
				s_LevelHelp = "暂无信息。";
				break;
		}
		//创建一个信息框
		GameObject go_SystemMessgeBoxTemplate = GameObject.Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
		go_SystemMessgeBoxTemplate.GetComponent<UI_SystemMessgeBox>().SetMessageBox ("关卡玩法",s_LevelHelp,string.Empty,string.Empty);
	}




	#endregion
}
