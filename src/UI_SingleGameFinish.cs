/*
 * Runs the result screen at the end of a single-player level. The Show methods record data and use
 * Invoke to call a delayed reveal two seconds later, which hides the game-over object and opens
 * the panel picked by the mode, or the treasure part. In modes 0 to 3, Update then counts the
 * numbers up and shrinks the panel in, while mode 4 fills a reward list instead. Unless the
 * treasure part is shown, Update loads the Hall scene after f_TotalBackTime seconds.
 */
using UnityEngine;
using System;

public class UI_SingleGameFinish : MonoBehaviour {

	/// <summary>
	/// Selects the layout: 0 uses go_LastPart, 1 to 3 use the gold-only, gold-exp-time and
	/// gold-exp-integral panels, and 4 uses the reward list.
	/// </summary>
	private int i_Mode;
	
	public GameObject panel_OnlyGold;
	public GameObject panel_GoldExpTime;
	public GameObject panel_GoldExpIntegral;
	public GameObject panel_CommonUINew;
	
	public UILabel label_OnlyGold_Gold;
	public UILabel label_GoldExpTime_Gold;
	public UILabel label_GoldExpTime_Exp;
	public UILabel label_GoldExpTime_Time;
	
	public UILabel label_GoldExpIntegral_Gold;
	public UILabel label_GoldExpIntegral_Exp;
	public UILabel label_GoldExpIntegral_Integral;
	
	private int i_MyGold;
	private int i_MyExp;
	private int i_Time;	//单位(秒)
	private int i_Integral;
	
	public GameObject go_LastPart;
	public GameObject go_LabelGold;
	public GameObject go_LabelExp;
	
	private bool b_BeginShowLast = false;
	private float f_ShowIncreasingTime = 1.5f;
	private float f_CurShowTime = 0;
	
	private bool b_Scaling = false;
	private float f_ScalingTime = 0.4f;
	/// <summary>
	/// Extra scale added at the start of the shrink-in, so panels begin at four times their size.
	/// </summary>
	private float f_Scale = 3f;
	private float f_CurScalingTime = 0f;
	
	public GameObject go_GameOver;
	
	public GameObject panel_RewardList;
	public UILabel[] label_Rewards;
	private string[] s_Rewards;
	
	private float f_CurBackTime = 0f;
	private float f_TotalBackTime = 20f;	
	
	public UI_GameResultPlayerInfo m_GameResultInfo;
	private SingleLevelFinish m_SingleData;
	
	public UISlider myExpSlider1;
	public UILabel myExpLabel1;
	
	public GameObject go_GoBack;
	
	public GameObject panel_TreasurePart;
	public UI_SingleGameFinish_Tresure m_TreasureController;
		
	private bool b_TreasurePart = false;
	
	// Use this for initialization
	void Start () {
		
		// Uses SingleModeManager's m_UI, so the manager must exist when this screen starts.
		SingleModeManager.GetThis().m_UI.m_ShowSettingButton.SetActive(false);
		
		//在UICamera在查找的时候，可以根据这个名称查找到UI控制器
		gameObject.name = "UI_SingleGameFinish";
	}
	
	// Update is called once per frame
	void Update () {
		
		//一定时间后返回至mainhall
		if(!b_TreasurePart)
		{
			// Counted in scaled frame time; at 20 seconds the screen leaves for Hall by itself,
			// but ShowTreasurePart stops this so that part stays up.
			f_CurBackTime += Time.deltaTime;
			if(f_CurBackTime > f_TotalBackTime)
			{
				Application.LoadLevel("Hall");
			}
		}
		
		ShowIncreasingNum();
		ShowScalingUI();
	}
	
	void ShowIncreasingNum()
	{
		if(b_BeginShowLast)
		{
			f_CurShowTime += Time.deltaTime;
			// Once the 1.5 s window passes, the exact targets are written and the count-up stops.
			if(f_CurShowTime > f_ShowIncreasingTime)
			{
				switch(i_Mode)
				{
				case 0:
					go_LabelExp.GetComponent<UILabel>().text = i_MyExp.ToString();
					go_LabelGold.GetComponent<UILabel>().text = i_MyGold.ToString();
					break;
				case 1:
					label_OnlyGold_Gold.text = i_MyGold.ToString();
					break;
				case 2:
					label_GoldExpTime_Gold.text = i_MyGold.ToString();
					label_GoldExpTime_Exp.text = i_MyExp.ToString();
					label_GoldExpTime_Time.text = i_Time.ToString();
					break;
				case 3:
					label_GoldExpIntegral_Gold.text = i_MyGold.ToString();
					label_GoldExpIntegral_Exp.text = i_MyExp.ToString();
					label_GoldExpIntegral_Integral.text = i_Integral.ToString();
					break;
				}
				
				
				b_BeginShowLast = false;
			}
			else
			{
				switch(i_Mode)
				{
				case 0:
					// The shown value is the elapsed fraction times the target, rounded by
					// Convert.ToInt32; at 0.75 s of 1.5, a gold of 200 reads 100.
					go_LabelExp.GetComponent<UILabel>().text = (Convert.ToInt32((f_CurShowTime/f_ShowIncreasingTime)*i_MyExp)).ToString();
					go_LabelGold.GetComponent<UILabel>().text = (Convert.ToInt32((f_CurShowTime/f_ShowIncreasingTime)*i_MyGold)).ToString();
					break;
				case 1:
					label_OnlyGold_Gold.text = (Convert.ToInt32((f_CurShowTime/f_ShowIncreasingTime)*i_MyGold)).ToString();
					break;
				case 2:
					label_GoldExpTime_Gold.text = (Convert.ToInt32((f_CurShowTime/f_ShowIncreasingTime)*i_MyGold)).ToString();
					label_GoldExpTime_Exp.text = (Convert.ToInt32((f_CurShowTime/f_ShowIncreasingTime)*i_MyExp)).ToString();
					label_GoldExpTime_Time.text = (Convert.ToInt32((f_CurShowTime/f_ShowIncreasingTime)*i_Time)).ToString();
					break;
				case 3:
					label_GoldExpIntegral_Gold.text = (Convert.ToInt32((f_CurShowTime/f_ShowIncreasingTime)*i_MyGold)).ToString();
					label_GoldExpIntegral_Exp.text = (Convert.ToInt32((f_CurShowTime/f_ShowIncreasingTime)*i_MyExp)).ToString();
					label_GoldExpIntegral_Integral.text = (Convert.ToInt32((f_CurShowTime/f_ShowIncreasingTime)*i_Integral)).ToString();
					break;
				}
			}
		}
	}
	
	public void ShowScalingUI()
	{
		if(b_Scaling)
		{
			f_CurScalingTime += Time.deltaTime;
			// After 0.4 s the panel snaps to scale 1 and scaling stops.
			if(f_CurScalingTime > f_ScalingTime)
			{
				switch(i_Mode)
				{
				case 0:
					go_LastPart.transform.localScale = Vector3.one;
					break;
				case 1:
					panel_OnlyGold.transform.localScale = Vector3.one;
					break;
				case 2:
					panel_GoldExpTime.transform.localScale = Vector3.one;
					break;
				case 3:
					panel_GoldExpIntegral.transform.localScale = Vector3.one;
					break;
				}
				
						
				b_Scaling = false;
			}
			else
			{
				switch(i_Mode)
				{
				case 0:
					// Scale runs from 1 + f_Scale = 4 at the start down toward 1; at 0.2 s of 0.4
					// it is 1 + 3 * 0.5 = 2.5.
					go_LastPart.transform.localScale = Vector3.one + f_Scale * ((f_ScalingTime-f_CurScalingTime)/f_ScalingTime) * Vector3.one;
					break;
				case 1:
					panel_OnlyGold.transform.localScale = Vector3.one + f_Scale * ((f_ScalingTime-f_CurScalingTime)/f_ScalingTime) * Vector3.one;
					break;
				case 2:
					panel_GoldExpTime.transform.localScale = Vector3.one + f_Scale * ((f_ScalingTime-f_CurScalingTime)/f_ScalingTime) * Vector3.one;
					break;
				case 3:
					panel_GoldExpIntegral.transform.localScale = Vector3.one + f_Scale * ((f_ScalingTime-f_CurScalingTime)/f_ScalingTime) * Vector3.one;
					break;
				}
			}
		}
	}
																							
	public void ExitToHall()
	{
		Application.LoadLevel("Hall");	
	}
	
	public void ShowGameFinishEX(SingleLevelFinish info)
	{
		m_SingleData = info;
		// Invoke finds the method by name, so renaming DelayShowResultEX breaks this call.
		Invoke("DelayShowResultEX", 2.0f);
	}
	
	private void DelayShowResultEX()
	{
		if(SingleModeManager.GetThis().GetPlayer())
		{
			// The player's buffers are cleared before its object is destroyed.
			SingleModeManager.GetThis().GetPlayer().GetComponent<SinglePlayerController>().m_BufferManager.RemoveAllBuffer();
			
			Destroy(SingleModeManager.GetThis().GetPlayer());
		}

		go_GoBack.SetActive(true);
		
		go_GameOver.SetActive(false);
		
		panel_CommonUINew.SetActive(true);
		
		// The result info receives the stored level data along with the experience slider and
		// label it should fill.
		m_GameResultInfo.InitalSingleInfo(m_SingleData, myExpSlider1,myExpLabel1);
	}
	
	public void ShowTreasurePart()
	{
		SingleModeManager.GetThis().m_UI.panel_TreasureState.SetActive(false);
		
		// Stops the automatic return to Hall in Update.
		b_TreasurePart = true;
		
		Invoke("DelayShowTreasurePart",2.0f);
	}
	
	public void DelayShowTreasurePart()
	{
		if(SingleModeManager.GetThis().GetPlayer())
		{
			Destroy(SingleModeManager.GetThis().GetPlayer());
		}
		
		go_GoBack.SetActive(true);
		
		go_GameOver.SetActive(false);
		
		panel_TreasurePart.SetActive(true);
	}
	
	/// <summary>
	/// Rewards are kept only when non-empty, so an empty array leaves any earlier list in place;
	/// the values appear after the same two-second delay.
	/// </summary>
	public void ShowGameFinishLastPart(int exp, int gold, int time = 0, int integral = 0, int mode = 0,	string[] rewards=null)	//rewards 从i_Mode == 4以后使用
	{
		i_Mode = mode;
		i_MyExp = exp;
		i_MyGold = gold;
		i_Integral = integral;
		i_Time = time;
		
		if(rewards != null && rewards.Length > 0)
		{
			s_Rewards = rewards;
		}
		
		Invoke("DelayShowResult", 2.0f);
	}
	
	public void DelayShowResult()
	{
		switch(i_Mode)
		{
		case 0:
			go_LastPart.SetActive(true);
			
			b_BeginShowLast = true;
			b_Scaling = true;
			break;
		case 1:
			panel_OnlyGold.SetActive(true);
			
			b_BeginShowLast = true;
			b_Scaling = true;
			break;
		case 2:
			panel_GoldExpTime.SetActive(true);
			
			b_BeginShowLast = true;
			b_Scaling = true;
			break;
		case 3:
			panel_GoldExpIntegral.SetActive(true);
			
			b_BeginShowLast = true;
			b_Scaling = true;
			break;
		case 4:
			panel_RewardList.SetActive(true);
			// Rewards past the number of labels are not shown.
			if(s_Rewards != null && s_Rewards.Length > 0)
			{
				for(int i = 0; i < s_Rewards.Length; i++)
				{
					if(i < label_Rewards.Length)
							label_Rewards[i].text = s_Rewards[i];
				}
			}
			break;
		}
		
		// The game-over object is hidden in every mode, including values outside 0 to 4 that open
		// no panel.
		go_GameOver.SetActive(false);
	}
}
