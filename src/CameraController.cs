/*
 * Keeps this camera following cameraTarget at an offset rebuilt each frame from its facing and a
 * wall check. Update runs either the tween started by RotationCamera or arrow-key and I/K input,
 * then mouse, touch or joystick yaw from RotateControl, then CameraMovement, which fixes pitch,
 * sets the look point target and recomputes vec_RelativeCoodinate2 before the position is written.
 * Since the offset is rebuilt along transform.forward, yaw applied to the transform carries the
 * orbit. Static isInControl and vec3_Screen expose drag state.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	public float f_deltaHight = 1.0f;
	public float f_deltaDistance = 1.0f;
	public float f_deltaEnger = 0.0f;
	public Transform cameraTarget;
	
	public float f_Speed = 1.0f;
	public Vector3 vec_RelativeCoodinate = new Vector3();
	public Vector3 vec_CameraRoation = new Vector3();
	
	/// <summary>
	/// Working offset from the look point to the camera, written by the key, drag, tween and
	/// movement code and read when the position is set.
	/// </summary>
	private Vector3 vec_RelativeCoodinate2 = new Vector3();	
	
	private bool b_Tweening = false;
	
	private Vector3 vec_StartPosition = new Vector3();
	private Vector3 vec_StartEuler = new Vector3();
	
	private Vector3 vec_TargetPosition = new Vector3();
	private Vector3 vec_TargetEuler = new Vector3();
	
	private float f_TweeningTime = 0.0f;
	
	private float f_CamareMSGTime = 1.0f;
	[HideInInspector]
	public bool b_TouchRotateCam = true;
	
	public float normalDistance = 5.2f;
	
	/// <summary>
	/// Current follow distance: snapped to a wall hit distance when blocked, otherwise eased toward
	/// 5.2.
	/// </summary>
	float targetDistance = 5.2f;
	/// <summary>
	/// Easing rate for the follow distance; dropped to 0.1 whenever wall contact starts or ends,
	/// then grown each frame.
	/// </summary>
	private float speed = 1.0f;
	public float accSpeed = 10;
	float deltaDistance = 3;
	private static bool isInControl = false;
	void Start(){
		vec_RelativeCoodinate2 = vec_RelativeCoodinate;
	}
	void Update () {
		if(cameraTarget)
		{
			// While a tween runs, key input is skipped, but drag rotation and CameraMovement still
			// run below in the same frame.
			if(b_Tweening)
			{
				TweenCamera();
			}
			else
			{
				
				if(Input.GetKey(KeyCode.I))
				{
					vec_RelativeCoodinate2 += transform.forward*Time.deltaTime * f_Speed;
				}
				if(Input.GetKey(KeyCode.K))
				{
					vec_RelativeCoodinate2 -= transform.forward*Time.deltaTime * f_Speed;
				}
				if(Input.GetKey(KeyCode.UpArrow))
				{	
					transform.Rotate(Vector3.left*f_Speed);
					
					InitLevelDirection();
				}
				else if(Input.GetKey(KeyCode.DownArrow))
				{
					transform.Rotate(-Vector3.left*f_Speed);
					InitLevelDirection();
				}
				else if(Input.GetKey(KeyCode.RightArrow))
				{
					// Rotating the offset and the yaw by the same one degree keeps the camera
					// aimed at the target as it orbits.
					vec_RelativeCoodinate2 = Quaternion.AngleAxis(1,Vector3.up)*vec_RelativeCoodinate2;
					transform.localEulerAngles += Vector3.up;
					
					InitLevelDirection();
				}
				else if(Input.GetKey(KeyCode.LeftArrow))
				{
					vec_RelativeCoodinate2 = Quaternion.AngleAxis(-1,Vector3.up)*vec_RelativeCoodinate2;
					transform.localEulerAngles -= Vector3.up;
					
					InitLevelDirection();
				}
			}
			
			if(b_TouchRotateCam)
			{
				RotateControl ();
			}
			// CameraMovement must run before the next line because it sets target, the look point
			// used there.
			CameraMovement();
			transform.position = target+vec_RelativeCoodinate2;
			if(CameraShake.CameraIsShaking())
			{
				transform.position += CameraShake.CameraShakePosition();
				
			}
		}
	}
	
	public static bool GetIsInControl()
	{
		return isInControl;
	}
	
	static Vector3 vec3_Screen;
	public static Vector3 GetScreenVec3()
	{
		return vec3_Screen;
	}
	
	private void CalculaHideObjectBeforePlayer()
	{
		
		RaycastHit hit;
		if(Physics.Linecast(transform.position,cameraTarget.position,out hit))
		{
			if(hit.transform.gameObject.tag == "hideBuilding")
			{
				HideBuildingController hideBuildingController = hit.transform.GetComponent<HideBuildingController>();
				if(hideBuildingController==null)
				{
					hideBuildingController = hit.transform.gameObject.AddComponent<HideBuildingController>();	
				}
				hideBuildingController.SetCountTime(0.3f);
			}	
		}
 	}
	
	/// <summary>
	/// Index of the touch, 0 or 1, that took control by beginning on the right half of the screen;
	/// -1 until one does.
	/// </summary>
	int i_TouchID = -1;
	private void RotateControl()
	{
		if(UICamera.IsShowSpringUI())
		{
			isInControl = false;
			return;
		}
		float f_SelfSpeed = 0.6f;//main camera speed
		
		// Runs the drag logic when a touch exists, the left mouse button is held or just released,
		// or the right stick is past the 0.1 dead zone; otherwise control is cleared below.
		if(Input.touchCount > 0 || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0) || Mathf.Abs(NibiruManager.GetNibiruJoyStick_RX()) > 0.1f)
		{
			#region touch begin
			if(Input.touchCount > 0)
			{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				// A touch takes control only if it starts right of the screen's middle, for
				// example x above 960 on a 1920-wide screen.
				if(Input.GetTouch(0).position.x > Screen.width/2)
				{				
					i_TouchID = 0;
					isInControl = true;
					vec3_Screen = (Vector3)Input.GetTouch(0).position;
				}
			}	
			}
			
			if(Input.touchCount > 1)
			{
			if(Input.GetTouch(1).phase == TouchPhase.Began)
			{
				if(Input.GetTouch(1).position.x > Screen.width/2)
				{
					i_TouchID = 1;
					isInControl = true;
					vec3_Screen = (Vector3)Input.GetTouch(1).position;
				}
			}
			}
			
			if(Input.GetMouseButtonDown(0))
			{
				if(Input.mousePosition.x > Screen.width/2)
				{
					isInControl = true;
					vec3_Screen = Input.mousePosition;
				}
			}
			
			// Releasing the mouse or the tracked touch drops control and sends a message at once,
			// restarting the countdown at one second.
			if(Input.GetMouseButtonUp(0) 
				|| (Input.touchCount>0 && i_TouchID==0 && Input.GetTouch(0).phase == TouchPhase.Ended)
				|| (Input.touchCount>1 && i_TouchID==1 && Input.GetTouch(1).phase == TouchPhase.Ended))
			{				
				isInControl = false;
				SendCameraMSG(1.0f);
			}
			
			if(Mathf.Abs(NibiruManager.GetNibiruJoyStick_RX()) > 0.1f)
			{
				isInControl = true;
			}
			#endregion
			
			//rotation camera
			if(isInControl)
			{
					// Off mobile, the yaw in degrees is 180 times deltaTime times Mouse X, for
					// example 2.88 degrees at 0.016 seconds and Mouse X of 1.
					if(Application.platform != RuntimePlatform.Android 
					   && Application.platform != RuntimePlatform.IPhonePlayer)
				{
					vec_RelativeCoodinate2 = Quaternion.AngleAxis(300*f_SelfSpeed*Time.deltaTime*Input.GetAxis("Mouse X"),Vector3.up)*vec_RelativeCoodinate2;
					transform.localEulerAngles += Vector3.up*300*f_SelfSpeed*Time.deltaTime*Input.GetAxis("Mouse X");
					vec3_Screen = Input.mousePosition;
				}
				else
				{
					// On mobile, the yaw is 0.6 degrees per pixel of horizontal touch movement,
					// for example 6 degrees for 10 pixels, applied while the tracked touch stays
					// on the right half.
					if(i_TouchID == 0 && Input.touchCount > 0)
					{
						if(Input.GetTouch(0).position.x > Screen.width/2)
						{
							vec_RelativeCoodinate2 = Quaternion.AngleAxis(f_SelfSpeed*Input.GetTouch(0).deltaPosition.x,Vector3.up)*vec_RelativeCoodinate2;
							transform.localEulerAngles += Vector3.up*f_SelfSpeed*Input.GetTouch(0).deltaPosition.x;
							vec3_Screen = (Vector3)Input.GetTouch(0).position;
						}
					}
					
					if(i_TouchID == 1 && Input.touchCount > 1)
					{
						if(Input.GetTouch(1).position.x > Screen.width/2)
						{
							vec_RelativeCoodinate2 = Quaternion.AngleAxis(f_SelfSpeed*Input.GetTouch(1).deltaPosition.x,Vector3.up)*vec_RelativeCoodinate2;
							transform.localEulerAngles += Vector3.up*f_SelfSpeed*Input.GetTouch(1).deltaPosition.x;
							vec3_Screen = (Vector3)Input.GetTouch(1).position;
						}
					}
				}
				NibiruCameraControl();
				
				InitLevelDirection();
			}
		}
		else
		{
			isInControl = false;
		}
		SendCameraMSG();
	}
	#region Nibiru
	private void NibiruCameraControl()
	{
		// Right stick X past the 0.1 dead zone yaws the transform by 4 times its value per frame,
		// for example 2 degrees at 0.5.
		if(Mathf.Abs(NibiruManager.GetNibiruJoyStick_RX())>0.1f)
		{
			vec_RelativeCoodinate2 = Quaternion.AngleAxis(4*Time.deltaTime*NibiruManager.GetNibiruJoyStick_RX(),Vector3.up)*vec_RelativeCoodinate2;
			transform.localEulerAngles += 4*Vector3.up*NibiruManager.GetNibiruJoyStick_RX();
		}
	}
	#endregion
	#region camera syn network
	private void SendCameraMSG(float delaTime)
	{
		f_CamareMSGTime = delaTime;
		//send cmd
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageCamareControl();
	}
	
	private void SendCameraMSG()
	{
		if(f_CamareMSGTime <= 0)
		{
			f_CamareMSGTime = 1.0f;
			//send cmd
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageCamareControl();
		}
		else
		{
			f_CamareMSGTime -= Time.deltaTime;
		}
	}
	#endregion
	
	
	
	/// <summary>
	/// Variant of CameraMovement used by InitCameraToTarget that also handles the camera reaching
	/// the player: a wall hit within 1 unit switches to an overhead view 4 units straight above.
	/// Trace: a hit at 0.8 gives 0.01 and sets isCollidePlayer, then the 0.01 check turns it into
	/// distance 4, direction down and pitch 89.9.
	/// </summary>
	void CameraMovementEX(){
		transform.eulerAngles = new Vector3(20 + f_deltaEnger,transform.eulerAngles.y,transform.eulerAngles.z);
		camDir = transform.forward;
		target = cameraTarget.transform.position + new Vector3(0,f_deltaHight,0);
		RaycastHit hit;
		if(Physics.Linecast(target, transform.position - camDir*deltaDistance, out hit,hitLayer)){
			if(!isCollideWall)speed = 0.1f;
			isCollideWall = true;
		}else{
			if(isCollideWall){
				speed = 0.1f;
			}
			isCollideWall = false;
		}
		speed = Mathf.Min(speed + Time.deltaTime*speed*accSpeed, float.MaxValue);
		
		
		float hitDis = hit.distance;
		if(isCollideWall && hitDis < 5.2f){
			if(isCollidePlayer){
				targetDistance = 0.01f;
			}else{
				targetDistance = hitDis>0?hitDis:0;
				if(targetDistance <= 1.0f)
				{
					targetDistance = 0.01f;
					isCollidePlayer = true;
				}
			}
		}else if(isCollidePlayer){
			isCollidePlayer = false;
			targetDistance = 1.5f;
		}else{
			targetDistance = Mathf.Lerp(targetDistance,5.2f,Time.deltaTime*speed);
		}
		Debug.DrawLine(target,transform.position,Color.red);
		if(targetDistance == 0.01f){
			targetDistance = 4.0f;
			camDir = Vector3.down;
			transform.eulerAngles = new Vector3(89.9f,transform.eulerAngles.y,transform.eulerAngles.z);
		}
		vec_RelativeCoodinate2 = -targetDistance*f_deltaDistance*camDir;
	}
	
	public LayerMask hitLayer;
	private bool isCollideWall;
	private bool isCollidePlayer = false;
	Vector3 camDir ;
	Vector3 cPos;
	private float f_ResetPositionTime;
	private GameObject playerLevelDirectionGO = null;
	
	Vector3 target ;
	
	
	void CameraMovement(){
		transform.eulerAngles = new Vector3(20 + f_deltaEnger,transform.eulerAngles.y,transform.eulerAngles.z);
		camDir = transform.forward;
		target = cameraTarget.transform.position + new Vector3(0,f_deltaHight,0);
		
		RaycastHit hit;
		// Casts from the look point to deltaDistance beyond the camera on hitLayer; a change in
		// contact resets speed to 0.1.
		if(Physics.Linecast(target, transform.position - camDir*deltaDistance, out hit,hitLayer)){
			if(!isCollideWall)speed = 0.1f;
			isCollideWall = true;
		}else{
			if(isCollideWall){
				speed = 0.1f;
			}
			isCollideWall = false;
		}
		// Speed grows by the factor 1 + deltaTime*accSpeed each frame, for example 0.1 to 0.12 at
		// 0.02 seconds and accSpeed 10; the Min keeps it finite.
		speed = Mathf.Min(speed + Time.deltaTime*speed*accSpeed, float.MaxValue);
		
		
		float hitDis = hit.distance;
		// A hit closer than 5.2 snaps the distance to it; otherwise it eases toward 5.2, for
		// example from 3 to 3.22 when deltaTime*speed is 0.1.
		if(isCollideWall && hitDis < 5.2f){
			targetDistance = hitDis>0?hitDis:0;
		}else{
			targetDistance = Mathf.Lerp(targetDistance,5.2f,Time.deltaTime*speed);
		}
		Debug.DrawLine(target,transform.position,Color.red);
		vec_RelativeCoodinate2 = -targetDistance*f_deltaDistance*camDir;
	}
	
	private void ResetCollideWall()
	{
		isCollideWall = false;
	}
	
	
	#region camera tween
	/// <summary>
	/// Blends the Euler angles and offset linearly from the start values saved by RotationCamera
	/// toward its targets, then clears b_Tweening.
	/// </summary>
	private void TweenCamera()
	{
		f_TweeningTime += Time.deltaTime;
		
		// The tween ends once Lerp reaches t=1, which is 2 seconds at the 0.5 rate.
		if(f_TweeningTime*0.5f < 1.0f)
		{
			transform.eulerAngles = Vector3.Lerp(vec_StartEuler,vec_TargetEuler,f_TweeningTime*0.5f);
			vec_RelativeCoodinate2 = Vector3.Lerp(vec_StartPosition,vec_TargetPosition,f_TweeningTime*0.5f);
		}
		else
		{
			b_Tweening = false;
		}
	}
	#endregion
	
	#region camera direction Funtions
	public void SetLevelDirectionGO(GameObject go)
	{
		playerLevelDirectionGO = go;
	}
	
	/// <summary>
	/// If a direction object is set, stops cls_Player on cameraTarget from facing the camera and
	/// gives the object the camera's yaw with zero pitch and roll.
	/// </summary>
	public void InitLevelDirection()
	{
		if(playerLevelDirectionGO != null)
		{
			if(cameraTarget)
			{
				cameraTarget.GetComponent<cls_Player>().b_FaceToCamera = false;
			}
			playerLevelDirectionGO.transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		}
	}
	#endregion
	
	#region rotationCamera addinformation
	/// <summary>
	/// Starts a tween to yaw vec_Euler.y, keeping the main camera's pitch and roll; the end offset
	/// is the base offset rotated by that yaw, and resetting the timer restarts any tween in
	/// progress.
	/// </summary>
	public void RotationCamera(Vector3 vec_Euler)
	{
		vec_StartEuler = transform.eulerAngles;
		vec_StartPosition= vec_RelativeCoodinate2;
		
		vec_TargetEuler = 
			new Vector3(Camera.main.transform.eulerAngles.x,vec_Euler.y,Camera.main.transform.eulerAngles.z);
		vec_TargetPosition = ((Quaternion.AngleAxis(vec_Euler.y,Vector3.up)))*vec_RelativeCoodinate;
		
		Debug.Log("vec_StartEuler" + vec_StartEuler);
		Debug.Log("vec_TargetEuler" + vec_TargetEuler);
		
		b_Tweening = true;
		f_TweeningTime = 0.0f;
	}
	#endregion
	
	#region setRelativeCoodinate2
	public void SetRelativeCoodinate2(Vector3 temp_Position)
	{
		vec_RelativeCoodinate2 = temp_Position;
	}
	#endregion
	
	#region set camera direction to target plyaer faceto
	/// <summary>
	/// Places the camera behind PlayerModel: the offset is turned by the model's yaw minus the
	/// camera's, the position uses one unit of height rather than f_deltaHight, and because the
	/// pitch line zeroes yaw first, the final yaw equals the model's, for example 90 for a model at
	/// 90.
	/// </summary>
	public void InitCameraToTarget()
	{
		CameraMovementEX();
		vec_RelativeCoodinate2 = Quaternion.AngleAxis(cameraTarget.transform.FindChild("PlayerModel").localEulerAngles.y - transform.localEulerAngles.y,Vector3.up)*vec_RelativeCoodinate2;
		transform.position = cameraTarget.position + Vector3.up + vec_RelativeCoodinate2;
		
		transform.localEulerAngles = new Vector3(20,0,0);
		transform.localEulerAngles += Vector3.up*(cameraTarget.transform.FindChild("PlayerModel").localEulerAngles.y - transform.localEulerAngles.y);
	}
	#endregion
}
