/*
 * Third-person camera that follows cameraTarget at an offset kept in vec_RelativeCoodinate2. Each
 * unlocked frame it fades buildings between itself and the target, runs any rotation tween or the
 * keyboard controls, and turns the offset and yaw together from touch, mouse or joystick input.
 * CameraMovement then recomputes the offset, pulling in when a wall blocks the view, and the
 * camera is placed at the raised target plus that offset. When locked, only the tween runs, moving
 * the camera in world space. Outside the single-player stage mode, camera messages go to the
 * SmartFox network on a one-second countdown and on each release.
 */
using UnityEngine;

public class cls_MainCamera : MonoBehaviour {

	/// <summary>
	/// Added to the fixed 20-degree pitch that CameraMovement applies every frame.
	/// </summary>
	public  float f_deltaEnger;
	/// <summary>
	/// Height added to the target's position to get the pivot point the offset hangs from.
	/// </summary>
	public float f_deltaHight=1;
	/// <summary>
	/// Multiplier turning targetDistance into the length of the offset.
	/// </summary>
	public float f_deltaDistance=1;
	public float f_Speed=1;
	public Transform cameraTarget;
	private Vector3 target;
	[HideInInspector]
	public bool b_TouchRotateCam=true;
	/// <summary>
	/// Base offset from the Inspector: copied into the working offset at Start and rotated into the
	/// target offset in RotationCamera.
	/// </summary>
	public Vector3 vec_RelativeCoodinate =new Vector3(0,0,0);
	/// <summary>
	/// Working offset from pivot to camera; CameraMovement rewrites it every frame.
	/// </summary>
	private Vector3 vec_RelativeCoodinate2 =new Vector3(0,0,0);
	public Vector3 vec_CameraRoation=new Vector3(0,0,0);
	/// <summary>
	/// Static, so every instance shares the last screen position of the pointer that rotates the
	/// camera.
	/// </summary>
	private static Vector3 vec3_Screen;
	private int i_TouchID = 0;
	private static bool isInControl  = false;

	public float normalDistance = 5.2f;
	/// <summary>
	/// Current pull-back distance, snapped in to a wall hit and eased back out toward 5.2.
	/// </summary>
	private float targetDistance = 5.2f;
	/// <summary>
	/// Easing rate, reset to 0.1 whenever the wall state flips and then grown each frame.
	/// </summary>
	private float speed = 1.0f;
	public float accSpeed = 10.0f;

	private bool isCollideWall = false;
	/// <summary>
	/// How far past the camera the wall linecast reaches, so walls just behind it count too.
	/// </summary>
	private float deltaDistance = 3;
	private Vector3 camDir;

	private Vector3 cPos;
	public LayerMask hitLayer;
	private bool isCollidePlayer = false;


	private Vector3 vec_StartPosition = new Vector3(0,0,0);
	private Vector3 vec_StartEuler = new Vector3(0,0,0);
	private Vector3 vec_TargetPosition =new Vector3(0,0,0);
	private Vector3 vec_TargetEuler=new Vector3(0,0,0);
	private bool b_Tweening=false;
	private float f_TweeningTime=0;
	private float f_ResetPositionTime=0;
	private GameObject playerLevelDirectionGO;
	private float f_LastFrameTime=0.0f;
	/// <summary>
	/// Countdown in seconds until the next periodic camera message.
	/// </summary>
	private float f_CamareMSGTime = 1;

	private bool b_InitFaceBackToTarget = false;

	// Lock The Camera
	private bool b_LockTheCamera = false;

	void Start () {
		vec_RelativeCoodinate2 =vec_RelativeCoodinate ;
	}

	void Update ( )
	{
		// Locked: skip following so the world-space tween in TweenCamera is the only thing moving
		// the camera.
		if (b_LockTheCamera) 
		{
			if(b_Tweening)
			{
				TweenCamera();
			}
			return;
		}
		if(cameraTarget)
		{
			CalculaHideObjectBeforePlayer();
			if(b_Tweening)
			{
				TweenCamera();
			}
			else
			{
				if(Input.GetKey(KeyCode.I))
				{
					vec_RelativeCoodinate2=vec_RelativeCoodinate2+transform.forward*Time.deltaTime*f_Speed;
				}
				if(Input.GetKey(KeyCode.K))
				{
					vec_RelativeCoodinate2=vec_RelativeCoodinate2-transform.forward*Time.deltaTime*f_Speed;
				}
				if(Input.GetKey(KeyCode.UpArrow))
				{
					transform.Rotate(Vector3.left*f_Speed);
					InitLevelDirection();
				}else if(Input.GetKey(KeyCode.DownArrow))
				{
					transform.Rotate(-Vector3.left*f_Speed);
					InitLevelDirection();
				}else if(Input.GetKey(KeyCode.RightArrow))
				{
					// Turning the offset and the yaw by the same degree keeps the camera facing
					// the target while it orbits.
					vec_RelativeCoodinate2 = Quaternion.AngleAxis(1,Vector3.up)*vec_RelativeCoodinate2;
					transform.localEulerAngles += Vector3.up;
					InitLevelDirection();
				}else if(Input.GetKey(KeyCode.LeftArrow))
				{
					vec_RelativeCoodinate2 = Quaternion.AngleAxis(-1,Vector3.up)*vec_RelativeCoodinate2;
					transform.localEulerAngles -= Vector3.up;
					InitLevelDirection();
				}
			}

			if(b_TouchRotateCam)
			{
				RotateControl();
			}
			CameraMovement();
			// Final placement; target was set by CameraMovement just above, so this must come
			// after it.
			transform.position=target+vec_RelativeCoodinate2;
		}		
	}

	public static bool GetIsInControl()
	{
		return isInControl;
	}

	public static Vector3 GetScreenVec3()
	{
		return vec3_Screen;
	}

	#region CamaraHideBuildingPlayer
	void CalculaHideObjectBeforePlayer ()
	{
		RaycastHit hit;
		// A tagged building on the line from camera to target gets a HideBuildingController, added
		// on first hit, whose count time is set to 0.3 every frame it blocks the view.
		if(Physics.Linecast(transform.position,cameraTarget.position,out hit))
		{
			if(hit.transform.gameObject.tag == "hideBuilding")
			{
				HideBuildingController hideContro = hit.transform.GetComponent<HideBuildingController>();
				if(hideContro==null)
				{
					hideContro = hit.transform.gameObject.AddComponent<HideBuildingController>();
				}
				hideContro.SetCountTime(0.3f);
			}
		}
	}

	#endregion

	#region RotateControl

	private void RotateControl()
	{
		// While the spring UI is shown, rotation control is dropped and no camera message is sent
		// this frame.
		if(UICamera.IsShowSpringUI()) 
		{
			isInControl = false;
			return;
		}
		// Local speed shadows the field of the same name.
		float f_Speed = 0.6f;
		// Only a touch, the left mouse held or released, or joystick RX past the 0.1 dead zone
		// counts as rotation input; anything else releases control.
		if(Input.touchCount>0 || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0) || Mathf.Abs(NibiruManager.GetNibiruJoyStick_RX()) > 0.1f)
		{
			if (Input.touchCount>0)
			{
				// Only a touch that begins on the right half of the screen takes control;
				// i_TouchID remembers which of the first two touches it was.
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					if(Input.GetTouch(0).position.x>Screen.width/2)
					{
						i_TouchID=0;
						isInControl=true;
						vec3_Screen=Input.GetTouch(0).position;
					}

				}
			}
			if (Input.touchCount > 1)
			{
				if(Input.GetTouch(1).phase == TouchPhase.Began)
				{
					if(Input.GetTouch(1).position.x>Screen.width/2)
					{
						i_TouchID=1;
						isInControl=true;
						vec3_Screen=Input.GetTouch(1).position;
					}
				}
			}
			if(Input.GetMouseButtonDown(0))
			{
				if(Input.mousePosition.x>Screen.width/2)
				{
					isInControl=true;
					vec3_Screen=Input.mousePosition;
				}
			}
			// Releasing the owning pointer ends control and, outside single stage mode, sends a
			// message at once and restarts the countdown at one second.
			if(Input.GetMouseButtonUp(0) ||(Input.touchCount>0 && i_TouchID==0&& Input.GetTouch(0).phase==TouchPhase.Ended) || (Input.touchCount>1 && i_TouchID==1&& Input.GetTouch(1).phase==TouchPhase.Ended))
			{
				isInControl=false;

				if(GlobalController.GetThis().m_GameMode!=enum_GameMode.Single_通关模式)
				{

					SendCameraMSG(1);
				}
			}
			//add nibirujoystick
			if(Mathf.Abs(NibiruManager.GetNibiruJoyStick_RX()) > 0.1f)
			{
				isInControl=true;
			}
			if(isInControl)
			{
				// Desktop: Mouse X of 1 at 60 fps turns 300*0.6/60 = 3 degrees. Mobile: 0.6
				// degrees per pixel of horizontal finger movement, so 10 pixels turns 6 degrees.
				if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) 
				{
					vec_RelativeCoodinate2=Quaternion.AngleAxis(300*f_Speed*Time.deltaTime*Input.GetAxis("Mouse X"),Vector3.up)*vec_RelativeCoodinate2;
					transform.localEulerAngles+=Vector3.up* 300*f_Speed*Time.deltaTime*Input.GetAxis("Mouse X");
					vec3_Screen=Input.mousePosition;
				}
				else
				{
					if(i_TouchID==0 && Input.touchCount>0)
					{
						if(Input.GetTouch(0).position.x>Screen.width/2)
						{	
							vec_RelativeCoodinate2=Quaternion.AngleAxis(f_Speed*Input.GetTouch(0).deltaPosition.x,Vector3.up)*vec_RelativeCoodinate2;
							transform.localEulerAngles+=Vector3.up* f_Speed*Input.GetTouch(0).deltaPosition.x;
							vec3_Screen=Input.GetTouch(0).position;
						}
					}
					if(i_TouchID==1 && Input.touchCount>1)
					{
						if(Input.GetTouch(1).position.x>Screen.width/2)
						{	
							vec_RelativeCoodinate2=Quaternion.AngleAxis(f_Speed*Input.GetTouch(1).deltaPosition.x,Vector3.up)*vec_RelativeCoodinate2;
							transform.localEulerAngles+=Vector3.up* f_Speed*Input.GetTouch(1).deltaPosition.x;
							vec3_Screen=Input.GetTouch(1).position;
						}
					}
				}
				NibiruCameraControl();
				// Keeps the level direction object's yaw matched to the camera after each turn.
				InitLevelDirection();
			}
		}
		else
		{
			isInControl = false;
		}
		// Runs every frame the early return above is not taken, ticking the one-second countdown.
		if(GlobalController.GetThis().m_GameMode!=enum_GameMode.Single_通关模式)
		{
			SendCameraMSG();
		}
	}
	
	private void NibiruCameraControl()
	{
		if(Mathf.Abs(NibiruManager.GetNibiruJoyStick_RX()) > 0.1f)
		{
			// The offset turns 4*deltaTime*RX degrees while the yaw turns 4*RX degrees per frame.
			vec_RelativeCoodinate2 = Quaternion.AngleAxis(4*Time.deltaTime*NibiruManager.GetNibiruJoyStick_RX(),Vector3.up)*vec_RelativeCoodinate2;
			transform.localEulerAngles += 4*Vector3.up*NibiruManager.GetNibiruJoyStick_RX();
		}
	}

	//===================================================================
	//
	//				SendCameraMSG
	//
	//===================================================================
	private void SendCameraMSG(float delaTime)
	{
		f_CamareMSGTime = delaTime;
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageCamareControl();
	}

	private void SendCameraMSG()
	{
		// Example: the countdown of 1 lasts about 60 frames at 60 fps before the next send.
		if(f_CamareMSGTime<=0)
		{
			f_CamareMSGTime = 1;
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageCamareControl();
		}else
		{
			f_CamareMSGTime-=Time.deltaTime;
		}
	}
	#endregion
	//===================================================================
	//
	//				CameraMovement,Can't Beside the Wall
	//
	//===================================================================

	void CameraMovementEX ()
	{
		// Uses real time, so the easing ignores Time.timeScale; the first call measures from
		// startup since f_LastFrameTime starts at 0.
		float dt = Time.realtimeSinceStartup - f_LastFrameTime;
		f_LastFrameTime = Time.realtimeSinceStartup;
		transform.eulerAngles = new Vector3(20+f_deltaEnger,transform.eulerAngles.y,transform.eulerAngles.z);

		camDir = transform.forward;
		target = cameraTarget.transform.position + new Vector3(0,f_deltaHight,0);
		RaycastHit hit; 

		// Cast from the pivot to a point deltaDistance beyond the camera, on hitLayer only.
		if(Physics.Linecast(target, transform.position - camDir * deltaDistance, out hit, hitLayer))
		{
			if(!isCollideWall)
			{
				speed = 0.1f;
			}
			isCollideWall = true;
		}
		else
		{
			if(isCollideWall)
			{
				speed = 0.1f;
			}
			isCollideWall = false;
		}

		// Grows the rate by a factor of 1+dt*accSpeed: 0.1 at dt 0.016 and accSpeed 10 becomes
		// 0.116.
		speed += dt * speed * accSpeed;

		float dis = hit.distance;
		// Only a wall hit closer than the 5.2 rest distance pulls the camera in.
		if(isCollideWall && dis < 5.2f)
		{			
			if(isCollidePlayer)
			{
				targetDistance = 0.01f;
			}
			else
			{
				targetDistance = (dis > 0) ? dis : 0;
				// A hit within 1 unit switches to the top-down fallback below, which stays until
				// the wall is gone.
				if(targetDistance <= 1)
				{
					targetDistance = 0.01f;
					isCollidePlayer = true;
				}
			}
		}
		else
		{	
			if(isCollidePlayer)
			{
				isCollidePlayer = false;
				// Leaving the fallback restarts the pull-out from 1.5 instead of the top-down
				// height.
				targetDistance = 1.5f;
			}
			else
			{
				targetDistance = Mathf.Lerp(targetDistance, 5.2f, dt * speed);
			}
		}
		Debug.DrawLine(target, transform.position, Color.red);

		// 0.01 marks the fallback: the camera sits 4 times f_deltaDistance straight above the
		// pivot, pitched down at 89.9 degrees.
		if(targetDistance == 0.01f)
		{
			targetDistance = 4;
			camDir = Vector3.down;
			transform.eulerAngles = new Vector3(89.9f,transform.eulerAngles.y,transform.eulerAngles.z);
		}

		vec_RelativeCoodinate2 =-targetDistance*f_deltaDistance*camDir;
	}

	void CameraMovement ()
	{
		float dt = Time.realtimeSinceStartup - f_LastFrameTime;
		f_LastFrameTime = Time.realtimeSinceStartup;
		transform.eulerAngles = new Vector3(20+f_deltaEnger,transform.eulerAngles.y,transform.eulerAngles.z);
		
		camDir = transform.forward;
		target = cameraTarget.transform.position + new Vector3(0,f_deltaHight,0);
		RaycastHit hit;

		if(Physics.Linecast(target, transform.position - camDir * deltaDistance, out hit, hitLayer))
		{
			if(!isCollideWall)
			{
				speed = 0.1f;
			}
			isCollideWall = true;
		}
		else
		{
			if(isCollideWall)
			{
				speed = 0.1f;
			}
			isCollideWall = false;
		}
		
		speed += dt * speed * accSpeed;
		
		float dis = hit.distance;
		if(isCollideWall && dis < 5.2f)
		{		
			// Snaps straight to the hit distance, with no easing, when a wall is closer than 5.2.
			targetDistance = (dis > 0) ? dis : 0;
		}
		else
		{
				// Eases back out: from 3 with dt*speed 0.1, the next distance is 3 + (5.2-3)*0.1 =
				// 3.22.
				targetDistance = Mathf.Lerp(targetDistance, 5.2f, dt * speed);
		}
		Debug.DrawLine(target, transform.position, Color.red);
		
		// The camera sits targetDistance*f_deltaDistance behind the pivot along its own forward
		// axis.
		vec_RelativeCoodinate2 =-targetDistance*f_deltaDistance*camDir;
	}

	private void ResetCollideWall()
	{
		// Clearing the flag makes the next wall hit count as a new contact, which resets speed to
		// 0.1.
		isCollideWall = false;
	}

	#region Camera Tweening

	void TweenCamera ()
	{
		// Euler angles are lerped per component, so a yaw from 350 to 10 sweeps through the values
		// between rather than across 0.
		f_TweeningTime+=Time.deltaTime;
		// Stops once t*0.7 reaches 1, after about 1.43 seconds; Lerp clamps there, so the final
		// values match the targets. Only a locked camera takes the position as a world value.
		transform.eulerAngles = Vector3.Lerp(vec_StartEuler,vec_TargetEuler,f_TweeningTime*0.7f);
		if(b_LockTheCamera)
		{
			transform.position=Vector3.Lerp(vec_StartPosition,vec_TargetPosition,f_TweeningTime*0.7f);	 
		}
		if(f_TweeningTime*0.7f>=1)
		{
			b_Tweening=false;
		}
	}

	public void SetLevelDirectionGO(GameObject go)
	{
		playerLevelDirectionGO=go;
	}

	public void InitLevelDirection()
	{
		if(playerLevelDirectionGO!=null)
		{
			//if player move,cancel UpdateMessage to Player Face
			if(cameraTarget)
			{
				// Turning the camera clears the target's b_FaceToCamera flag before the direction
				// object takes the camera's yaw.
				cameraTarget.GetComponent<cls_Player>().b_FaceToCamera=false;
			}
			playerLevelDirectionGO.transform.eulerAngles= new Vector3(0,transform.eulerAngles.y,0);
		}else
		{
			Debug.Log("No Direction Object !");
		}
	}

	public void RotationCamera(Vector3 vec_Euler)
	{
		vec_StartEuler=transform.eulerAngles;
		vec_StartPosition=vec_RelativeCoodinate2;
		// Only the yaw comes from vec_Euler; pitch and roll keep the main camera's current values.
		vec_TargetEuler =new Vector3(Camera.main.transform.eulerAngles.x,vec_Euler.y,Camera.main.transform.eulerAngles.z);
		// The target offset is the Inspector base rotated by that yaw, but TweenCamera lerps
		// positions only while locked.
		vec_TargetPosition = Quaternion.AngleAxis(vec_Euler.y,Vector3.up)*vec_RelativeCoodinate;
		Debug.Log("vec_StartEuler"+vec_StartEuler);
		Debug.Log("vec_TargetEuler"+vec_TargetEuler);
		b_Tweening=true;
		f_TweeningTime=0;
	}

	#endregion



	#region SettingFunction

	public void SetRelativeCoodinate2(Vector3 temp_Position)
	{
		vec_RelativeCoodinate2 = temp_Position;
	}

	#endregion

	public void InitCameraToTarget()
	{
		CameraMovementEX ();
		// Rotates the offset by the yaw gap between PlayerModel and camera; model 90 and camera 30
		// turns it 60 degrees.
		vec_RelativeCoodinate2 = Quaternion.AngleAxis(cameraTarget.transform.FindChild("PlayerModel").localEulerAngles.y - transform.localEulerAngles.y,Vector3.up)*vec_RelativeCoodinate2;
		// Placed one unit above the target here, while Update raises the pivot by f_deltaHight.
		transform.position=cameraTarget.position+(Vector3.up)+vec_RelativeCoodinate2;
		transform.localEulerAngles = new Vector3(20,0,0);
		// After the reset to zero yaw, this sets the camera's yaw equal to PlayerModel's local
		// yaw.
		transform.localEulerAngles+=Vector3.up* (cameraTarget.transform.FindChild("PlayerModel").localEulerAngles.y - transform.localEulerAngles.y);
	}
	#region CameraFreeze

	public void SetPositionAndLock(Vector3 position,Vector3 eluar)
	{
		// Starts a world-space tween from the current pose; the camera then holds the given pose
		// until UnLockCamera.
		b_LockTheCamera = true;
		b_Tweening = true;
		f_TweeningTime = 0;
		vec_StartPosition = transform.position;
		vec_StartEuler = transform.localEulerAngles;
		vec_TargetPosition = position;
		vec_TargetEuler = eluar;
	}

	public void LockCamera()
	{
		b_LockTheCamera = true;
	}

	public void UnLockCamera()
	{
		// Update resumes following on the next frame, placing the camera at pivot plus offset
		// again.
		b_LockTheCamera = false;
	}
	#endregion
}
