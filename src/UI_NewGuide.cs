/*
 * Drives the tutorial overlay: it remembers where each arrow, hand, pad and virtual-stick marker
 * sits at startup, hides or restores them through the reset methods, fades the centre guide label
 * over real time, and opens or closes three guide-text panels. Start must cache the home positions
 * before ResetAllUI runs, because both reset methods move markers back to those cached values. The
 * first and third panels pause the game by setting Time.timeScale to 0, and their close methods
 * set it back to 1. The second panel leaves time running, and every panel hides the settings
 * button and the virtual stick while it is open.
 */
using UnityEngine;

public class UI_NewGuide : MonoBehaviour {
	
	public GameObject go_LabelNewGuide;
	public GameObject go_ArrowLeft;
	public GameObject go_ArrowRight;
	public GameObject go_ArrowForward;
	public GameObject go_ArrowBack;
	
	public GameObject go_Hand01;
	public GameObject go_Hand02;
	public GameObject go_Hand03;
	public GameObject go_Hand04;
	public GameObject go_Hand05;
	
	public GameObject go_Pad;
	
	public GameObject go_VirtualStick;
	public GameObject go_VirtualBg;
	
	public GameObject go_ArrowToIntegral;
	public GameObject go_GuideContent;
	public UILabel label_Title;
	public UILabel label_Content;
	
	public GameObject go_GuideContent2;
	public UILabel label_Title2;
	public UILabel label_Content2;
	
	public GameObject go_GuideContent3;
	public UILabel label_Title3;
	public UILabel label_Content3;
	
	/// <summary>
	/// Home local positions captured in Start; ResetAllUI and ResetAllPositionAndEular move the
	/// markers back to these.
	/// </summary>
	private Vector3 vec3_ArrowLeft;
	private Vector3 vec3_ArrowRight;
	private Vector3 vec3_ArrowForward;
	private Vector3 vec3_ArrowBack;
	
	private Vector3 vec3_Hand01;
	private Vector3 vec3_Hand02;
	private Vector3 vec3_Hand03;
	private Vector3 vec3_Hand04;
	private Vector3 vec3_Hand05;
	
	private Vector3 vec3_Pad;
	
	private Vector3 vec3_VirturalStick;
	
	private float f_CurAlpha = 1.0f;
	private bool b_BeignTransparentCenterText = false;
	/// <summary>
	/// Real-time stamp of the previous fade step, so each frame's decrease uses
	/// realtimeSinceStartup and the fade keeps going while Time.timeScale is 0.
	/// </summary>
	private float f_LastFrameTime;
	
	public GameObject go_PointToRotation;
	
	// Use this for initialization
	void Start () {
		vec3_ArrowLeft = go_ArrowLeft.transform.localPosition;
		vec3_ArrowRight = go_ArrowRight.transform.localPosition;
		vec3_ArrowForward = go_ArrowForward.transform.localPosition;
		vec3_ArrowBack = go_ArrowBack.transform.localPosition;
		
		vec3_Hand01 = go_Hand01.transform.localPosition;
		vec3_Hand02 = go_Hand02.transform.localPosition;
		vec3_Hand03 = go_Hand03.transform.localPosition;
		vec3_Hand04 = go_Hand04.transform.localPosition;
		vec3_Hand05 = go_Hand05.transform.localPosition;
		
		vec3_Pad = go_Pad.transform.localPosition;
		
		vec3_VirturalStick = go_VirtualStick.transform.localPosition;
		
		// Hides every marker that is active in the scene; this must come after the caching above,
		// since it writes the cached positions back.
		ResetAllUI();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(b_BeignTransparentCenterText)
		{
			// The step is measured in real time, not Time.deltaTime, so a fade started while a
			// guide panel has paused the game still progresses.
			float delta = Time.realtimeSinceStartup - f_LastFrameTime;
			f_LastFrameTime = Time.realtimeSinceStartup;
			// At 0.5 alpha per second a fade from 1 takes about 2 seconds; for example a 0.02 s
			// frame lowers alpha by 0.01.
			f_CurAlpha -= 0.5f * delta;
			// Only positive alphas are written; once the counter reaches zero or below, it goes
			// back to 1 and the fade stops, and ResetTransparentCenterText restores the label's
			// own alpha.
			if(f_CurAlpha > 0)
			{
				Color c = go_LabelNewGuide.GetComponent<UILabel>().color;
				go_LabelNewGuide.GetComponent<UILabel>().color = new Color(c.r, c.g, c.b, f_CurAlpha);
			}
			else
			{
				f_CurAlpha = 1.0f;
				b_BeignTransparentCenterText = false;
			}
		}
	}

	void OnDestroy()
	{
		// Puts time back to normal so a pause left by an open guide panel does not outlive this
		// component.
		Time.timeScale = 1.0f;
	}
	
	public void ResetAllUI()
	{
		// Only active markers are touched: each is moved back to its cached spot and deactivated,
		// while inactive ones keep whatever position they have.
		if(go_ArrowLeft.activeSelf)
		{
			go_ArrowLeft.transform.localPosition = vec3_ArrowLeft;
			go_ArrowLeft.SetActive(false);
		}
		
		if(go_ArrowRight.activeSelf)
		{
			go_ArrowRight.transform.localPosition = vec3_ArrowRight;
			go_ArrowRight.SetActive(false);
		}
		
		if(go_ArrowForward.activeSelf)
		{
			go_ArrowForward.transform.localPosition = vec3_ArrowForward;
			go_ArrowForward.SetActive(false);
		}
		
		if(go_ArrowBack.activeSelf)
		{
			go_ArrowBack.transform.localPosition = vec3_ArrowBack;
			go_ArrowBack.SetActive(false);
		}
		
		
		if(go_Hand01.activeSelf)
		{
			go_Hand01.transform.localPosition = vec3_Hand01;
			go_Hand01.SetActive(false);
		}
		
		if(go_Hand02.activeSelf)
		{
			go_Hand02.transform.localPosition = vec3_Hand02;
			go_Hand02.SetActive(false);
		}
		
		if(go_Hand03.activeSelf)
		{
			go_Hand03.transform.localPosition = vec3_Hand03;
			go_Hand03.SetActive(false);
		}
		
		if(go_Hand04.activeSelf)
		{
			go_Hand04.transform.localPosition = vec3_Hand04;
			go_Hand04.SetActive(false);
		}
		
		if(go_Hand05.activeSelf)
		{
			go_Hand05.transform.localPosition = vec3_Hand05;
			go_Hand05.SetActive(false);
		}
		
		if(go_Pad.activeSelf)
		{
			go_Pad.transform.localPosition = vec3_Pad;
			go_Pad.SetActive(false);
		}
		
		if(go_VirtualStick.activeSelf)
		{
			go_VirtualStick.transform.localPosition = vec3_VirturalStick;
			go_VirtualStick.SetActive(false);
		}
		
		// These objects have no cached position, so they are only hidden.
		if(go_VirtualBg.activeSelf)
		{
			go_VirtualBg.SetActive(false);
		}
		
		if(go_ArrowToIntegral.activeSelf)
		{
			go_ArrowToIntegral.SetActive(false);
		}
		
		if(go_PointToRotation.activeSelf)
		{
			go_PointToRotation.SetActive(false);
		}
	}
	
	/// <summary>
	/// Works like ResetAllUI but leaves the markers visible: each active arrow, hand and the pad
	/// gets its cached position and a zero local rotation, and the stick and pointer objects are
	/// not touched.
	/// </summary>
	public void ResetAllPositionAndEular()
	{
		if(go_ArrowLeft.activeSelf)
		{
			go_ArrowLeft.transform.localPosition = vec3_ArrowLeft;
			go_ArrowLeft.transform.localEulerAngles = Vector3.zero;
		}
		
		if(go_ArrowRight.activeSelf)
		{
			go_ArrowRight.transform.localPosition = vec3_ArrowRight;
			go_ArrowRight.transform.localEulerAngles = Vector3.zero;
		}
		
		if(go_ArrowForward.activeSelf)
		{
			go_ArrowForward.transform.localPosition = vec3_ArrowForward;
			go_ArrowForward.transform.localEulerAngles = Vector3.zero;
		}
		
		if(go_ArrowBack.activeSelf)
		{
			go_ArrowBack.transform.localPosition = vec3_ArrowBack;
			go_ArrowBack.transform.localEulerAngles = Vector3.zero;
		}
		
		
		if(go_Hand01.activeSelf)
		{
			go_Hand01.transform.localPosition = vec3_Hand01;
			go_Hand01.transform.localEulerAngles = Vector3.zero;
		}
		
		if(go_Hand02.activeSelf)
		{
			go_Hand02.transform.localPosition = vec3_Hand02;
			go_Hand02.transform.localEulerAngles = Vector3.zero;
		}
		
		if(go_Hand03.activeSelf)
		{
			go_Hand03.transform.localPosition = vec3_Hand03;
			go_Hand03.transform.localEulerAngles = Vector3.zero;
		}
		
		if(go_Hand04.activeSelf)
		{
			go_Hand04.transform.localEulerAngles = Vector3.zero;
			go_Hand04.transform.localPosition = vec3_Hand04;
		}
		
		if(go_Hand05.activeSelf)
		{
			go_Hand05.transform.localPosition = vec3_Hand05;
			go_Hand05.transform.localEulerAngles = Vector3.zero;
		}
		
		if(go_Pad.activeSelf)
		{
			go_Pad.transform.localPosition = vec3_Pad;
			go_Pad.transform.localEulerAngles = Vector3.zero;
		}
	}
	
	public void SetTextNewGuide(string s)
	{
		go_LabelNewGuide.GetComponent<UILabel>().text = s;
	}
	
	public void BeginTransparentCenterText()
	{
		// Stamping the start time first keeps the first fade step from covering all the time since
		// the previous fade.
		f_LastFrameTime = Time.realtimeSinceStartup;
		b_BeignTransparentCenterText = true;
	}
	
	public void ResetTransparentCenterText()
	{
		// Restores full opacity while keeping the label's colour, which makes the label visible
		// again after a fade.
		Color c = go_LabelNewGuide.GetComponent<UILabel>().color;
		go_LabelNewGuide.GetComponent<UILabel>().color = new Color(c.r, c.g, c.b, 1);
	}
	
	public void ShowGuideText(string title, string content)
	{
		// The settings button is reached through SingleModeManager's UIController, so this needs
		// that manager and its DemoUIManager to exist.
		SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_ShowSettingButton.SetActive(false);
		Time.timeScale = 0f;
		go_GuideContent.SetActive(true);
		label_Title.text = title;
		label_Content.text = content;
		HideVirtualController();
	}
	
	public void CloseGuideText()
	{
		SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_ShowSettingButton.SetActive(true);
		Time.timeScale = 1f;
		go_GuideContent.SetActive(false);
		AppearVirtualContoller();
	}
	
	/// <summary>
	/// Unlike the first and third panels, this one does not change Time.timeScale, so the game
	/// keeps running behind it.
	/// </summary>
	public void ShowGuideText2(string title, string content)
	{
		SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_ShowSettingButton.SetActive(false);
		go_GuideContent2.SetActive(true);
		label_Title2.text = title;
		label_Content2.text = content;
		HideVirtualController();
	}
	
	public void CloseGuideText2()
	{
		SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_ShowSettingButton.SetActive(true);
		go_GuideContent2.SetActive(false);
		AppearVirtualContoller();
	}
	
	public void ShowGuideText3(string title, string content)
	{
		SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_ShowSettingButton.SetActive(false);
		Time.timeScale = 0f;
		go_GuideContent3.SetActive(true);
		label_Title3.text = title;
		label_Content3.text = content;
		HideVirtualController();
	}
	
	public void CloseGuideText3()
	{
		SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().m_ShowSettingButton.SetActive(true);
		Time.timeScale = 1f;
		go_GuideContent3.SetActive(false);
		AppearVirtualContoller();
	}
	
	public void HideVirtualController()
	{
		// The stick is only hidden when it is enabled and isCanMove is false, and its knob is
		// returned to the centre so it does not reappear offset.
		if(JoyStickController.GetStickEnable() && !JoyStickController.isCanMove)
		{
			JoyStickController.joyStick.gameObject.SetActive(false);
			JoyStickController.joyStick.mstickGO.transform.localPosition = Vector3.zero;
		}
	}
	
	public void AppearVirtualContoller()
	{
		if(JoyStickController.GetStickEnable() && !JoyStickController.isCanMove)
		{
			JoyStickController.joyStick.gameObject.SetActive(true);
			JoyStickController.joyStick.mstickGO.transform.localPosition = Vector3.zero;
		}
	}
}
