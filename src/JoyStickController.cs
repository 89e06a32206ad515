/*
 * An on-screen joystick driven by the mouse or the first two touches, whose knob offset is
 * published through the static GetJoyStickInput. A press starts control in one of two ways: in
 * floating mode (isCanMove) the stick jumps to where it lands at negative world x, or a raycast
 * hits this object. While held, the knob follows the pointer, clamped to maxDistance, and on
 * release it snaps back. The static joyStick is the first instance to run Start, and the static
 * setters need it.
 */
using UnityEngine;

public class JoyStickController : MonoBehaviour {
		
	public Camera mCamera;
	
	public GameObject mstickBG;
	
	public GameObject mstickGO;

	public float maxDistance = 0.3f;
	private static Vector2 mstickPos;
	
	
	public static bool isCanMove = true;
	private static bool isEnableJoyStick = true;
	private bool isInControl;
	
	
	[HideInInspector]
	public static JoyStickController joyStick;

	private int i_TouchID;
	static Vector3 oriVec3;

	void Start () {
		if(joyStick == null)
			joyStick = this;
		isEnableJoyStick = true;
		SetIsCanMove(isCanMove);
		mstickGO.transform.localPosition=Vector3.zero;
	}
	
	public static void SetIsCanMove(bool iscanMove)
	{
		isCanMove = iscanMove;
		// In floating mode the collider and graphics stay off until a press shows them; in fixed
		// mode they stay visible and the collider can take the raycast.
		joyStick.transform.collider.enabled = !isCanMove;
		joyStick.mstickBG.SetActive(!isCanMove);
		joyStick.mstickGO.SetActive(!isCanMove);
	}
	
	public static void SetJoyStickEnable(bool isEnable)
	{
		isEnableJoyStick = isEnable;
	}

	public static bool GetStickEnable()
	{
		return isEnableJoyStick;
	}
	
	public static Vector2 GetJoyStickInput()
	{
		return mstickPos;
	}

	void Update () {
		
		if(!isEnableJoyStick || UICamera.IsShowSpringUI())
		{
			mstickGO.transform.localPosition=Vector3.zero;
			mstickBG.SetActive(false);
			mstickGO.SetActive(false);
			return;
		}
		
		// Shows the fixed-mode stick again after the disabled branch hid it.
		if(!mstickBG.activeSelf && !isCanMove)
		{
			mstickGO.transform.localPosition=Vector3.zero;
			mstickBG.SetActive(true);
			mstickGO.SetActive(true);	
		}
		
		if(Input.GetMouseButtonDown(0))
		{ 		
	 		Vector3 vec3 = mCamera.ScreenToWorldPoint(Input.mousePosition);
			RaycastHit hit;
			
	 		// A floating-mode press at negative world x moves the whole stick there; any other
	 		// press starts control only if it hits this object's collider.
	 		if(isCanMove && vec3.x<0f)
			{
				mstickBG.SetActive(true);
				mstickGO.SetActive(true);
				isInControl=true;
				gameObject.transform.position = vec3;
			}
			else
			{
				Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
				CheckIsInControl(ray,out hit);
			}	
		}
		
		if(Input.touchCount>0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{ 
			 Vector3 vec3 = mCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,0));//Screen to World

			 RaycastHit hit;
			 if(isCanMove && vec3.x<0f)
			 {
				// i_TouchID records which touch drives the knob, so the move and end checks below
				// read the same finger.
				i_TouchID=0;
				mstickBG.SetActive(true);
				mstickGO.SetActive(true);	
				isInControl=true;
				gameObject.transform.position = vec3;
			 }
			else
			{
				Ray ray = mCamera.ScreenPointToRay(Input.GetTouch(0).position);
				CheckIsInControl(ray,out hit);
			}
			}
		}
		
		// A second touch is looked at only while no control is active.
		if(!isInControl && Input.touchCount>1)
		{
			if(Input.GetTouch(1).phase == TouchPhase.Began)
			{ 
			 Vector3 vec3 = mCamera.ScreenToWorldPoint(new Vector3(Input.GetTouch(1).position.x,Input.GetTouch(1).position.y,0));//Screen to World

			 RaycastHit hit;
			 if(isCanMove && vec3.x<0f)
			 {
				i_TouchID=1;
				mstickBG.SetActive(true);
				mstickGO.SetActive(true);	
				isInControl=true;
				gameObject.transform.position = vec3;
			 }
			else
			{
				Ray ray = mCamera.ScreenPointToRay(Input.GetTouch(1).position);
				CheckIsInControl(ray,out hit);
				// isInControl was false before this raycast, so if it is now true the hit came
				// from touch 1.
				if(isInControl)
					i_TouchID=1;
			}
			}
		}

	 // Desktop builds drag with the mouse; on phones and tablets the touch branches below drag
	 // instead.
	 if(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android
		 && Input.GetMouseButton(0) && isInControl)
	 {
				mstickGO.transform.position = mCamera.ScreenToWorldPoint(Input.mousePosition);
				MagnitudeDistance ();
	 }
		
		if(i_TouchID==0 && Input.touchCount>0)
		{
		if(Input.GetTouch(0).phase == TouchPhase.Moved && isInControl)
		{
			// Moves on the right half of the screen are ignored, and the knob stays where it last
			// was.
			if(Input.GetTouch(0).position.x < Screen.width/2){
				mstickGO.transform.position = mCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
				MagnitudeDistance ();
			}
		}
		}
		
		if(i_TouchID==1 && Input.touchCount>1)
		{
		if(Input.GetTouch(1).phase == TouchPhase.Moved && isInControl)
		{
			if(Input.GetTouch(1).position.x < Screen.width/2){
				mstickGO.transform.position = mCamera.ScreenToWorldPoint(Input.GetTouch(1).position);
				MagnitudeDistance ();
			}
		}
		}
	 
	// Release comes from mouse up or from the controlling touch ending; a fixed-mode stick stays
	// visible but its knob recentres.
	if (Input.GetMouseButtonUp(0) || (i_TouchID==0 && Input.touchCount>0
		&& Input.GetTouch(0).phase == TouchPhase.Ended) || 
		(i_TouchID==1 && Input.touchCount>1
		&& Input.GetTouch(1).phase == TouchPhase.Ended))
	{
		if(isCanMove)
		{
		mstickBG.SetActive(false);
		mstickGO.SetActive(false);
		}
		mstickGO.transform.localPosition=Vector3.zero;
		isInControl=false;
	}
	mstickPos = new Vector2(mstickGO.transform.localPosition.x,mstickGO.transform.localPosition.y);
	}
	
		
	
	void CheckIsInControl(Ray ray,out RaycastHit hit)
	{
		// The ray reaches 500 units and matches by name, so any object with this object's name
		// also counts.
		if(Physics.Raycast(ray,out hit,500) && hit.transform.name == name)
		{
			isInControl=true;
		}
	}



	void MagnitudeDistance()
	{
		// Example: with maxDistance 0.3, a drag to local (0.6, 0.8) of length 1.0 is scaled to
		// (0.18, 0.24), the value GetJoyStickInput then returns.
		Vector2 vec2 = Vector2.ClampMagnitude(new Vector2(mstickGO.transform.localPosition.x,
		mstickGO.transform.localPosition.y),maxDistance);
		mstickGO.transform.localPosition = new Vector3(vec2.x,vec2.y,0f);	
	}
}
