/*
 * A hall button for one single-player level. LoadLevel picks one of several paths from the lock
 * state and i_Level: a one-time guide prompt, a new-player guide step, a server request to enter
 * or unlock the level, or a local scene load through m_Hall. Message boxes call back into this
 * object by method name. ShowTechingDetail's box calls LoadLevel again, and that second pass skips
 * the prompt because its flag was already saved.
 */
using System;
using UnityEngine;

public class HallSingleLevelItem : MonoBehaviour
{
	public int i_Level;

	public int i_Order;

	public UILabel m_label_levelName;

	public GameObject m_bg;

	public GameObject m_Label;

	public GameObject m_Lock;

	[HideInInspector]
	public HallGameBeginManger m_Hall;

	/// <summary>
	/// Starts true and is cleared only by DestoyLock, so until that call every tap goes to the
	/// unlock branch of LoadLevel.
	/// </summary>
	private bool b_Lock = true;

	[HideInInspector]
	public string s_LockedText = string.Empty;

	public void DestoyLock()
	{
		this.b_Lock = false;
		// Destroyed immediately so the lock graphic is gone within the same frame the level
		// becomes playable.
		DestroyImmediate(this.m_Lock);
	}

	public void LoadLevel()
	{
		if (!this.b_Lock)
		{
			// Level 4 asks once: the flag is set and saved before the box appears, so a later
			// LoadLevel call (such as from ShowTechingDetail) goes straight to entering the level.
			if (this.i_Level == 4 && !GlobalController.GetThis().m_TechingInfo.b_AskToInControlGuide)
			{
				GlobalController.GetThis().m_TechingInfo.b_AskToInControlGuide = true;
				GlobalController.GetThis().SaveTechingInfo();
				GameObject guideBox = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/UI_YesOrNoMessageBox")) as GameObject;
				guideBox.GetComponent<UI_YesOrNoMessageBox>().Init2("这是你第一次进入吃金币游戏，是否需要进入新手引导了解基本操作？", base.gameObject, "LoadControllerTechingLevel", base.gameObject, "ShowTechingDetail", "确定", "跳过");
			}
			else
			{
				// While the new-player guide is at step 100 or 107, the tap only shows that guide
				// step and does not enter any level.
				if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention && (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 100 || GlobalController.m_CurrentGameSettings.i_NewGuideStep == 107))
				{
					HallManager.shareInstance.GetComponent<UI_HallNewGuideManager>().ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
				}
				else
				{
					if (this.i_Level == 3)
					{
						cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEnterTreasureLevel();
					}
					else
					{
						// Levels 1, 2 and 11 are loaded locally by name, e.g. i_Level 11 gives
						// "Level_11"; every other unlocked level except 3 goes through the server.
						if (this.i_Level == 1 || this.i_Level == 2 || this.i_Level == 11)
						{
							this.m_Hall.LoadSingleModeLevel("Level_" + this.i_Level);
						}
						else
						{
							// Ranking info is requested only when no cached entry exists for this
							// level.
							if (!GlobalController.GetThis().hash_FakeRankingInfo.ContainsKey(this.i_Level))
							{
								cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestRankingBeyondInfo(this.i_Level);
							}
							cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageEnterSingleGame(this.i_Level);
						}
					}
				}
			}
		}
		else
		{
			// Level 5 is gated by CompareLevelIsLock(1, false) instead of by the preceding item.
			if (this.i_Level == 5)
			{
				if (HallGameBeginManger.CompareLevelIsLock(1, false))
				{
					GameObject unlockBox = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/UI_YesOrNoMessageBox")) as GameObject;
					unlockBox.GetComponent<UI_YesOrNoMessageBox>().Init(this.s_LockedText, base.gameObject, "SendMessageToUnlockedThisLevel", null, string.Empty);
				}
				else
				{
					GameObject messageBox = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
					messageBox.GetComponent<UI_SystemMessgeBox>().SetMessageBox("系统提示", "你需要开启多人模式下的叠叠乐模式才可以开启。", string.Empty, string.Empty);
				}
			}
			else
			{
				// Checks the level GetTruelyLevel(i_Order - 2) + 1; if it passes, an unlock
				// confirmation is offered, otherwise the player is told to unlock the previous
				// level first.
				if (HallGameBeginManger.CompareLevelIsLock(HallGameBeginManger.GetTruelyLevel(this.i_Order - 2) + 1, true))
				{
					GameObject unlockBox = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/UI_YesOrNoMessageBox")) as GameObject;
					unlockBox.GetComponent<UI_YesOrNoMessageBox>().Init(this.s_LockedText, base.gameObject, "SendMessageToUnlockedThisLevel", null, string.Empty);
				}
				else
				{
					GameObject messageBox = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
					messageBox.GetComponent<UI_SystemMessgeBox>().SetMessageBox("系统提示", "必须先解锁上一个关卡", string.Empty, string.Empty);
				}
			}
		}
	}

	public void SendMessageToUnlockedThisLevel()
	{
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageUnlockLevel(this.i_Level);
	}

	public void ShowTechingDetail()
	{
		GameObject messageBox = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
		messageBox.GetComponent<UI_SystemMessgeBox>().SetMessageBox("提示", "行走控制教程可以在主界面的教程按钮内查看。", base.gameObject, "LoadLevel");
	}

	public void LoadControllerTechingLevel()
	{
		this.m_Hall.LoadSingleModeLevel("Level_91");
	}
}
