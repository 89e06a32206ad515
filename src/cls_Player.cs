/*
 * Moves a player who carries a stack of food: it turns input into a direction, pushes and steers
 * the rigidbody, leans and turns the model, shakes the stack, and picks animation and engine sound
 * from the speed. ControlCommand reads input through the reader chosen by the static m_ControlWay,
 * which SetController sets or the V key toggles, then lets the Nibiru left stick override it,
 * leaving the result in m_CurrentControlDirect. PlayerMove works from vec_CurAcceleration and the
 * other steps read the rigidbody velocity; this class runs only LateUpdate itself, which turns the
 * head bone while a movement clip plays.
 */
using System;
using UnityEngine;
using System.Collections;

//角色控制类
public class cls_Player : MonoBehaviour {

	//方向和大小挂载点
	protected Transform m_StandardDirection;

	/// <summary>
	/// Static, so every instance shares one control mode; SetController and the V key change it for
	/// all of them at once.
	/// </summary>
	public static enum_ControlWay m_ControlWay;						//控制方式
	[HideInInspector]
	public bool b_PlayerControl = true;							//判断角色是否处于可控制状态
	[HideInInspector]
	public GameObject m_PlayerModel;							//角色模型
	public float f_PlayerFallFactor = 1;						//角色被撞击起来的幅度大小
	public float f_BeginTiltSpeed = 1;							//角色开始慢慢前倾的最低速度(开始得分动画的参数)
	public float f_PlayerRotationProbability = 0.2f;			//角色转身的时候，左右微微摆动的几率
	public float f_PlayerRotationSpeed = 2.5f;					//角色转身速度	

	protected bool b_AnimationPlaying = true;					//判断角色动画是否被播放
	protected float f_BalanceFactor = 1.0f;						//用于调控角色开始前进时和方向盘方向不一致的时间(赋值0-1，数值越大，时间越短)

	public float f_TransitionAnimationSpeed = 3f;				//动画过渡速度
	public float f_PlayerLostControlSpeed = 1.5f;				//角色速度大于此值时，失去控制
	public float f_PlayerLostControlSpeedFactor = 2f;			//角色失去控制时，方向和重力的作用程度
	protected Vector3 vec_MoveSpeed = new Vector3();			//角色的当前速度
	[HideInInspector]
	public bool b_WalkSlowDown = true;							//当角色到达目标房间门口时，是否减速直到速度为0
	public float f_MaxSpeed = 3f;								//角色能达到的最大速度
	[HideInInspector]
	public Vector3 vec_CurAcceleration = new Vector3();			//角色方向
	public float f_AccelerationFactor = 0.5f;					//角色加速度
	public float f_MaxRotationAngle = 20f;						//角色最大转向角度
	public float f_AdditiveAngle = 20f;							//超过角色方向与方向相差这么大的时候，角色会增加速度，更快的改变为方向盘的方向。
	public float f_AdditiveFactor = 1.5f;						//当相差这么大的角度时的加速度系数
	public float f_CloseAlertSpeed = 0.5f;						//别人靠近时玩家回避的速度
	public float f_StartUpLimit = 3f;							//当角色初始速度小于此值时，倾斜角度(控制方式为重力感应时)
	public float f_StartUpBonus = 2f;							//控制方式为重力感应时，当角色速度小于3时，为了提高玩家体验的加速度增益幅度
	public float f_DishTiltFactor = 1f;							//玩家手上的盘子倾斜程度
	public float f_FoodsTiltFactor = 0.004f;					//盘子上的所有食物倾斜程度(项目为前后倾斜)
	public float f_FoodsTiltFactor2 = 0.4f;						//盘子上的后一个食物倾斜程度相比前一个食物的差值
	public ArrayList m_FoodsList = new ArrayList();				//玩家盘子上的食物队列

	public float[] f_FoodsTiltLevelSpeed = new float[] { 2.5f,3.0f,3.8f,4.0f, };//盘子上的各个食物倾斜程度对应的玩家速度

	public int[] f_FoodsTiltLevelDepart = new int[] { 8,4,0 };//盘子食物数在0到1，2到3，5到7，8到10，时对应不同的等级

	[HideInInspector]
	public bool b_SetAccerationZero = true;						//当手机向视角正前方倾斜，此值为false。当训练计划中要求玩家头部静止静止200S时，此值为真，防止玩家作弊。

	public float f_AnimationPlayMaxSpeed = 0.9f;				//角色动画的最大速度
	public float f_AnimationPlaySpeedFactor = 0.3f;				//角色动画速度系数
	public float f_LeftRightJumpMinSpeed = 0.8f;				//角色动画开始跳出左右动画时的最低速度

	[HideInInspector]
	public cls_Animation m_Animation;							//角色动画类
	[HideInInspector]
	public float f_TempAnimationPlaySpeed;						//角色动画速度的临时变量

	public enum_CONTROLLER_Direct m_CurrentControlDirect;		//角色的（方向盘）方向
	protected enum_CONTROLLER_Direct m_LastControlDirect;		//上一帧角色的（方向盘）方向

	protected GameObject m_headMesh;
	protected GameObject m_headBone;
	protected float f_currentHeadAngle;
	
	public AudioSource as_Audio;								//玩家前进是声音
	public AudioSource as_DropFood;								//玩家撞击掉落盘子的声音
	protected enum_GameStatus m_GameStatus;						//游戏的当前状态

	protected float f_LastMouseX;								//鼠标上一帧的X坐标
	protected float f_LastMouseY;								//鼠标上一帧的Y坐标
	protected float f_CurMouseX;								//鼠标当前帧的X坐标
	protected float f_CurMouseY;								//鼠标当前帧的Y坐标
	protected bool b_MouseInit = false;							//鼠标是否刚刚初始化
	
	[HideInInspector]
	public bool b_FaceToCamera = false;							//玩家转弯时是否不需要转身(舞台房间)。
	[HideInInspector]
	public bool b_ObjectiveControl = false;						//玩家转弯时，是否需要靠近最近目标(舞台房间)
	protected bool b_PlayerFallDown = false;					//角色是否已经摔倒

	[HideInInspector]
	public GameObject m_DishFood;								//盘子身上的食物（第一个）
	protected bool b_WillBeFall = false;						//判断角色是否已经摔倒（加的之前的）
	protected SingleMode_FoodToSpeedSetting m_FoodDropSpeed;	//食物掉落速度设置
	protected int i_SpeedLevel = 0;								//速度等级
	protected int i_LastSpeedTiltLevel = 0;						//上一次的速度等级
	[HideInInspector]
	public int i_FinalFoodIntegral = 0;							//最后递交的有效食物个数

	/// <summary>
	/// Subtracted from the accelerometer y reading in GravitySenseControl, so it sets which tilt
	/// counts as neutral; SetController puts -0.65 for type 0 and 0 for type 2.
	/// </summary>
	protected static float offset_X = -0.65f;
	
	/// <summary>
	/// Passes f_currentHeadAngle by ref so ShopUI.UpdateHeadEngles can carry the angle from frame
	/// to frame; running in LateUpdate lets it act after the animation has posed the bones.
	/// </summary>
	private void LateUpdate()
	{
		if (this.m_Animation.cur_ClipName == "left" || this.m_Animation.cur_ClipName == "right" || this.m_Animation.cur_ClipName == "forward" || this.m_Animation.cur_ClipName == "back")
		{
			ShopUI.UpdateHeadEngles(this.m_headBone, this.m_FoodsList, ref this.f_currentHeadAngle);
		}
	}

	//控制方式选择与对应功能
	protected void ControlCommand() {

		// GetKeyDown is true only on the frame V is pressed, so each press switches once between
		// JoyStick and Keyboard.
		if (Input.GetKeyDown(KeyCode.V)){									//输入V，变更控制方式
			// Leaving JoyStick disables the on-screen stick; from any other mode, mouse or tilt
			// included, V goes to JoyStick.
			if (m_ControlWay == enum_ControlWay.JoyStick) {
				JoyStickController.SetJoyStickEnable(false);
				m_ControlWay = enum_ControlWay.Keyboard;
			}
			else{
				JoyStickController.SetJoyStickEnable(true);
				m_ControlWay = enum_ControlWay.JoyStick;
			}
		}

		// Saved before any reader writes, so it holds the previous call's final direction, Nibiru
		// override included.
		m_LastControlDirect = m_CurrentControlDirect;								//保存上一步玩家的方向

		// With the flag set the direction is cleared first, so a reader that writes nothing this
		// call leaves it empty instead of last call's value.
		if (b_SetAccerationZero) {
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_空;		//没有了加速度
		}

		//根据手机设置里的控制方式读取玩家控制，
		switch(m_ControlWay)
		{

		case enum_ControlWay.Mouse:
			MouseControl();

			break;

		case enum_ControlWay.Keyboard:

			KeyboardControl ();

			break;
			
		case enum_ControlWay.JoyStick:
		// JoyStick2 shares this reader; its difference is the SetIsCanMove(true) that
		// SetController gives it.
		case enum_ControlWay.JoyStick2:
			
			JoyStickControl();

			break;
		case enum_ControlWay.GravitySense: 
		// GravitySense2 shares this reader; SetController gives it offset_X 0 instead of -0.65.
		case enum_ControlWay.GravitySense2:
			GravitySenseControl();

			break;
		}
		
		// Runs after the chosen reader, so a Nibiru left-stick push beyond 0.1 overrides it;
		// inside the dead zone the reader's direction stands.
		NibiruLeftControl();

	}


	/// <summary>
	/// Later checks win: single keys run W, S, A, D, so A or D beats W or S, then the diagonal
	/// pairs overwrite; W+A gives Control_左上, W+S gives Control_下, A+D gives Control_右.
	/// </summary>
	protected void KeyboardControl() {
		if(Input.GetKey(KeyCode.W)||Input.GetKey(KeyCode.S)||Input.GetKey(KeyCode.A)||Input.GetKey(KeyCode.D)){
			
			
			
			if (Input.GetKey(KeyCode.W)) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_上;
			}
			if (Input.GetKey(KeyCode.S)) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_下;
			}
			if (Input.GetKey(KeyCode.A)) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左;
			}
			if (Input.GetKey(KeyCode.D)) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右;
			}
			
			if (Input.GetKey(KeyCode.W)&&Input.GetKey(KeyCode.A)) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左上;
			}
			if (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.D)) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右上;
			}
			if (Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.A)) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左下;
			}
			if (Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.D)) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右下;
			}
			
		}
		else{
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_空;
		}

	}


	//鼠标控制
	protected void MouseControl() {

		f_CurMouseX = Input.mousePosition.x;
		f_CurMouseY = Input.mousePosition.y;
		
		// The last position is set only here, so every later call compares the cursor with where
		// it was on the first call, not with the previous frame.
		if (!b_MouseInit) {
			f_LastMouseX = f_CurMouseX;
			f_LastMouseY = f_CurMouseY;
			b_MouseInit = true;
		}

		Debug.Log ("" + f_CurMouseX + " "+ f_CurMouseY +"        "+ f_LastMouseX + " " + f_LastMouseY);
		
		// Dead zone of 13 screen pixels around that anchor on each axis.
		float MouseLimitRadius = 13.0f;				//鼠标的控制半径
		
		// Each axis is 1 beyond +13, 0 beyond -13, else 2; the nine branches cover all pairs, so
		// each call sets a direction. E.g. 20 px right and 5 px up gives (1,2), Control_右.
		if (ApproachingCompare (f_CurMouseX, f_LastMouseX, MouseLimitRadius) == 1 &&
			ApproachingCompare (f_CurMouseY, f_LastMouseY, MouseLimitRadius) == 1) {
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右上;
		} else if (ApproachingCompare (f_CurMouseX, f_LastMouseX, MouseLimitRadius) == 1 &&
			ApproachingCompare (f_CurMouseY, f_LastMouseY, MouseLimitRadius) == 0) {
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右下;
		} else if (ApproachingCompare (f_CurMouseX, f_LastMouseX, MouseLimitRadius) == 0 &&
			ApproachingCompare (f_CurMouseY, f_LastMouseY, MouseLimitRadius) == 0) {
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左下;
		} else if (ApproachingCompare (f_CurMouseX, f_LastMouseX, MouseLimitRadius) == 0 &&
			ApproachingCompare (f_CurMouseY, f_LastMouseY, MouseLimitRadius) == 1) {
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左上;
		} else if (ApproachingCompare (f_CurMouseX, f_LastMouseX, MouseLimitRadius) == 2 &&
			ApproachingCompare (f_CurMouseY, f_LastMouseY, MouseLimitRadius) == 2) {
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_空;
		} else if (ApproachingCompare (f_CurMouseX, f_LastMouseX, MouseLimitRadius) == 2 &&
			ApproachingCompare (f_CurMouseY, f_LastMouseY, MouseLimitRadius) == 1) {
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_上;
		} else if (ApproachingCompare (f_CurMouseX, f_LastMouseX, MouseLimitRadius) == 2 &&
			ApproachingCompare (f_CurMouseY, f_LastMouseY, MouseLimitRadius) == 0) {
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_下;
		} else if (ApproachingCompare (f_CurMouseX, f_LastMouseX, MouseLimitRadius) == 0 &&
			ApproachingCompare (f_CurMouseY, f_LastMouseY, MouseLimitRadius) == 2) {
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左;
		} else if (ApproachingCompare (f_CurMouseX, f_LastMouseX, MouseLimitRadius) == 1 &&
			ApproachingCompare (f_CurMouseY, f_LastMouseY, MouseLimitRadius) == 2) {
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右;
		}
	}

	//鼠标比较函数
	private int ApproachingCompare(float a,float b,float value){
		if (a-b >value){
			return 1;
		}
		else if(a-b < -value){
			return 0;
		}
		return 2;
		
	}


	//手柄摇杆控制
	protected void JoyStickControl() {

		// A 0.03 dead zone per axis; single axes are tested y then x, so x wins until the diagonal
		// checks restore both, e.g. (x, y) = (0.5, 0.2) goes 上, 右, then 右上.
		if(JoyStickController.GetJoyStickInput().y > 0.03f ||
		   JoyStickController.GetJoyStickInput().y < -0.03f ||
		   JoyStickController.GetJoyStickInput().x > 0.03f ||
		   JoyStickController.GetJoyStickInput().x < -0.03f){
			if(JoyStickController.GetJoyStickInput().y > 0.03f){
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_上;
			}
			if(JoyStickController.GetJoyStickInput().y < -0.03f){
				m_CurrentControlDirect =enum_CONTROLLER_Direct.Control_下;
			}
			
			if(JoyStickController.GetJoyStickInput().x > 0.03f){
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右;
			}
			if(JoyStickController.GetJoyStickInput().x < -0.03f){
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左;
			}
			
			if(JoyStickController.GetJoyStickInput().y > 0.03f){
				if(JoyStickController.GetJoyStickInput().x < -0.03f){
					m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左上;
				}
			}
			if(JoyStickController.GetJoyStickInput().y > 0.03f){
				if(JoyStickController.GetJoyStickInput().x > 0.03f){
					m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右上;
				}
			}
			if(JoyStickController.GetJoyStickInput().y < -0.03f){
				if(JoyStickController.GetJoyStickInput().x < -0.03f){
					m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左下;
				}
			}
			if(JoyStickController.GetJoyStickInput().y < -0.03f){
				if(JoyStickController.GetJoyStickInput().x > 0.03f){
					m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右下;
				}
			}
		}
		else{
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_空;
		}
	}


	//重力感应控制
	protected void GravitySenseControl(){

		float f_JoystickDeadZone = 0.015f;
		// With offset_X at -0.65, a y reading of -0.65 is neutral; y = -0.6 gives tilt.y 0.05,
		// past the 0.015 dead zone, so Control_上.
		Vector2 tilt=new Vector2(Input.acceleration.x,Input.acceleration.y - offset_X );

		if (tilt.y > f_JoystickDeadZone ||
			tilt.y < -f_JoystickDeadZone ||
			tilt.x > f_JoystickDeadZone ||
			tilt.x < -f_JoystickDeadZone) {
			if(tilt.y > f_JoystickDeadZone){
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_上;
			}
			
			if (tilt.y < -f_JoystickDeadZone) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_下;
			}
			
			if (tilt.x > f_JoystickDeadZone) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右;
			}
			
			if (tilt.x < -f_JoystickDeadZone) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左;
			}
			
			if (tilt.y > f_JoystickDeadZone && tilt.x < -f_JoystickDeadZone) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左上;
			}
			
			if (tilt.y > f_JoystickDeadZone && tilt.x > f_JoystickDeadZone) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右上;
			}
			
			if (tilt.y < -f_JoystickDeadZone && tilt.x < -f_JoystickDeadZone) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左下;
			}
			
			if (tilt.y < -f_JoystickDeadZone && tilt.x > f_JoystickDeadZone) {
				m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右下;
			}
			
		}
		else{
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_空;
		}
		
	}


	//Nibiru手柄左摇杆控制
	protected void NibiruLeftControl() {
		// Within 0.1 on both axes it returns, leaving the chosen reader's direction; a negative LY
		// counts as up, the opposite sign of the joystick reader's y.
		if(Mathf.Abs(NibiruManager.GetNibiruJoyStick_LY())<0.1f && Mathf.Abs(NibiruManager.GetNibiruJoyStick_LX())<0.1f){
			return;
		}
		
		if(NibiruManager.GetNibiruJoyStick_LY() < -0.1f){
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_上;
		}
		
		if(NibiruManager.GetNibiruJoyStick_LY()> 0.1f){
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_下;
		}
		
		if(NibiruManager.GetNibiruJoyStick_LX()< -0.1f){
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左;
		}
		
		if(NibiruManager.GetNibiruJoyStick_LX() > 0.1f){
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右;
		}
		
		if(NibiruManager.GetNibiruJoyStick_LY() < -0.1f && NibiruManager.GetNibiruJoyStick_LX() < -0.1f){
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左上;
		}
		
		if(NibiruManager.GetNibiruJoyStick_LY() < -0.1f && NibiruManager.GetNibiruJoyStick_LX() > 0.1f){
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右上;
		}
		
		if(NibiruManager.GetNibiruJoyStick_LY() > 0.1f && NibiruManager.GetNibiruJoyStick_LX() < -0.1f){
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_左下;
		}
		
		if(NibiruManager.GetNibiruJoyStick_LY() > 0.1f && NibiruManager.GetNibiruJoyStick_LX() > 0.1f){
			m_CurrentControlDirect = enum_CONTROLLER_Direct.Control_右下;
		}


	}


	//角色加速，转弯等物理逻辑
	protected void PlayerMove()
	{
		// vec_CurAcceleration gives both direction and acceleration per second; when it is zero
		// only friction acts.
		if(vec_CurAcceleration.magnitude!=0){			//如果角色方向不为0，增加角色速度
			Vector3 vec_AddSpeed = Vector3.zero;		//给角色增加的速度
			// The projection of the velocity on the direction equals its length only when it
			// already points that way; a gap above 0.05 means part of it runs sideways.
			if(Math.Abs(Vector3.Dot(rigidbody.velocity,vec_CurAcceleration.normalized) - rigidbody.velocity.magnitude) >0.05f){
				// tempvec is that sideways part: for v=(2,0,1) and a +z direction the projection
				// is (0,0,1) and tempvec is (2,0,0).
				Vector3 tempvec = rigidbody.velocity - vec_CurAcceleration.normalized * Vector3.Dot(rigidbody.velocity ,vec_CurAcceleration.normalized);
				if(tempvec.magnitude > 0.1f){
					// Frame time is capped at 0.03 s, so one slow frame cannot brake harder;
					// VelocityChange ignores mass, so at mass 1 this removes at most 0.15 of
					// sideways speed per frame.
					if(Time.deltaTime < 0.03f){
						rigidbody.AddForce( - tempvec.normalized * 5 * rigidbody.mass * Time.deltaTime,ForceMode.VelocityChange);
					}
					else
						rigidbody.AddForce( - tempvec.normalized * 5 * rigidbody.mass * 0.03f,ForceMode.VelocityChange);
				}
					
			}

			// Acceleration is added only while the predicted speed stays within f_MaxSpeed;
			// otherwise vec_AddSpeed stays zero and the bonus below has nothing to scale.
			if((rigidbody.velocity + vec_CurAcceleration * Time.deltaTime).magnitude <= f_MaxSpeed){
				if(Time.deltaTime< 0.03f){
					vec_AddSpeed = vec_AddSpeed + vec_CurAcceleration * Time.deltaTime * rigidbody.mass ;
				}
				else
					vec_AddSpeed = vec_AddSpeed + vec_CurAcceleration * 0.03f * rigidbody.mass ;
				// Above speed 1, heading more than f_AdditiveAngle away from the velocity
				// multiplies the push by f_AdditiveFactor, so sharp turns take effect sooner.
				if(rigidbody.velocity.magnitude > 1){
					if(Vector3.Angle(rigidbody.velocity,vec_CurAcceleration) > f_AdditiveAngle){
						vec_AddSpeed = vec_AddSpeed * f_AdditiveFactor;
					}
				}
			}
			// Applied in every control mode; with the defaults any speed under 3 doubles the push,
			// so a sharp turn at speed 2 gets 1.5 × 2 = 3 times.
			if(rigidbody.velocity.magnitude < f_StartUpLimit){
				vec_AddSpeed = vec_AddSpeed * f_StartUpBonus;
			}
			rigidbody.AddForce(vec_AddSpeed,ForceMode.VelocityChange);
		}
		else{				//阻力（摩擦力）作用于速度（使得角色不会永久持续运动）
			// Friction takes mass × deltaTime of speed per frame, 1 per second at mass 1; below
			// 0.05 the body is stopped outright so it never creeps.
			if(rigidbody.velocity.magnitude > 0.05f){
				rigidbody.AddForce( - rigidbody.velocity.normalized * rigidbody.mass * Time.deltaTime,ForceMode.VelocityChange);
			}
			else
				rigidbody.velocity = Vector3.zero;
		}

		// Scales the velocity back to f_MaxSpeed and keeps its direction, e.g. speed 4 becomes 3
		// with the defaults.
		if(rigidbody.velocity.magnitude > f_MaxSpeed){		//限制最大速度
			rigidbody.velocity = rigidbody.velocity.normalized * f_MaxSpeed;
		}
	}


	//使角色看起来像随着速度转弯
	protected void PlayerRotation()
	{
		Vector3 vec_RotatePlayer;				//角色模型倾斜的方向（左右倾斜）
		
		if(rigidbody.velocity.magnitude > 0.1f){			//只有当角色的速度大于0的时候，才转弯

			// Heading of the velocity relative to this transform's forward, as a 0 to 360 yaw.
			float parentEulerAngles = AngleDir(rigidbody.velocity,transform.forward,Vector3.up);

			// A 5 degree tolerance, so the fixed-rate turn stops once near the heading instead of
			// swinging past it each frame.
			if(Math.Abs(parentEulerAngles - m_PlayerModel.transform.eulerAngles.y)>5){				//当速度方向与角色变化方向小于5度时，不准许旋转
				// These branches take the shorter way round: heading 350 and model 10 differ by
				// 340, more than 180, so the model turns negative, through 0 to 350.
				if(parentEulerAngles > m_PlayerModel.transform.eulerAngles.y){							//如果速度方向>角色变化方向
					if(parentEulerAngles < m_PlayerModel.transform.eulerAngles.y + 180){				//如果速度方向<角色变化方向+180度
						m_PlayerModel.transform.Rotate(new Vector3(0,f_PlayerRotationSpeed * Time.deltaTime,0));				//角色1为方向顺时针旋转
					}
					else
					{
						m_PlayerModel.transform.Rotate(new Vector3(0,-f_PlayerRotationSpeed * Time.deltaTime,0));				//角色2为方向逆时针旋转
					}
				}
				else if(parentEulerAngles < m_PlayerModel.transform.eulerAngles.y){									//如果速度方向<角色变化方向
					if(m_PlayerModel.transform.eulerAngles.y < parentEulerAngles + 180){									//如果速度方向+180度>角色变化方向
						m_PlayerModel.transform.Rotate(new Vector3(0,-f_PlayerRotationSpeed  * Time.deltaTime,0));							//角色1逆时针旋转
					}
					else
					{
						m_PlayerModel.transform.Rotate(new Vector3(0,f_PlayerRotationSpeed * Time.deltaTime,0));							//角色2顺时针旋转
					}
				}
			}
		}

		// Turning the world velocity by minus the model's yaw gives z as forward and x as sideways
		// speed; the angles are rewritten on each call, so the lean never builds up. At speed 3
		// straight ahead the model pitches 20°, and sideways speed 1.5 rolls it -10°.
		vec_RotatePlayer = Quaternion.AngleAxis(-m_PlayerModel.transform.eulerAngles.y,Vector3.up) * rigidbody.velocity;				//角色朝向作用于角色左右倾斜（世界坐标转换为角色世界坐标）

		//角色左右倾斜(z)用世界坐标速度的x轴分量，45度前倾(x)应用世界坐标速度的z轴分量
		m_PlayerModel.transform.eulerAngles = new Vector3( (vec_RotatePlayer.z /(f_MaxSpeed) * f_MaxRotationAngle), m_PlayerModel.transform.eulerAngles.y, -(vec_RotatePlayer.x /(f_MaxSpeed) * f_MaxRotationAngle) );

	}


	//根据左右方向判断，使角色前倾
	private float AngleDir(Vector3 fwd,Vector3 targetDir,Vector3 up)
	{
		// The sign of the cross product's up component tells the side: velocity along +x with
		// forward +z gives -y, so 90; along -x gives 270. The angle is taken from
		// rigidbody.velocity and transform.forward, and parallel or opposite vectors return 0.
		Vector3 perp=Vector3.Cross(fwd, targetDir);
		float dir=Vector3.Dot(perp,up);
		
		if (dir > 0f) {
			return 360f - Vector3.Angle(rigidbody.velocity, transform.forward);
		} else if (dir < 0f) {
			return Vector3.Angle(rigidbody.velocity, transform.forward);
		} else {
			return 0f;
		}
	}


	//食物抖动,震动幅度根据速度或者晃动强度而改变
	protected void FoodShaking()
	{
		
		if(m_FoodsList.Count > 0){
			
			// More than four foods above speed 0.8 gives each call a 10% chance to spawn the
			// E_Food_Broken effect at the top food's origin, so the rate follows the frame rate.
			if(m_FoodsList.Count > 4){
				if(rigidbody.velocity.magnitude > 0.8f){
					if(UnityEngine.Random.value<0.1f){
						GameObject g_BrokenEffect = Instantiate(Resources.Load ("Prefabs/Effect/E_Food_Broken")) as GameObject;
						g_BrokenEffect.transform.parent = (Transform)m_FoodsList[m_FoodsList.Count - 1];
						g_BrokenEffect.transform.localPosition = Vector3.zero;
					}
				}
			}

			
			//----脚本注释
			//玩家的前进方向（世界坐标）转化为玩家的世界坐标（无倾斜角度时）
			//以y轴为准进行坐标旋转变换
			
			//----脚本注释
			Vector3 vector = Quaternion.AngleAxis(-m_PlayerModel.transform.localEulerAngles.y, Vector3.up) * rigidbody.velocity;
			//----脚本注释
			//玩家的方向（玩家的世界坐标）绕y轴旋转90度，大小为振幅
			Vector3 vec_FoodsTiltDirect = new Vector3(vector.z,0,-vector.x) * 1.1f;			//左右摇动
			
			//----脚本注释
			//玩家的世界坐标按倾斜程度缩放，y为0
			Vector3 vec_FoodsTiltDirect2 = new Vector3(vector.x,0,vector.z) * f_FoodsTiltFactor;
			
			//倾斜程度
			float TempFoodsTiltFactor = 1 + this.f_FoodsTiltFactor2;
			// This local hides the field of the same name: the field's 0.4 makes the base factor
			// 1.4, and the local is the per-food growth ratio, also 1.4 for six foods or fewer.
			float f_FoodsTiltFactor2 = TempFoodsTiltFactor;

			if(m_FoodsList.Count > 6)
			{
				// Taller stacks grow more slowly: 10 foods gives 1 + 0.4 × 7 / 10 = 1.28.
				f_FoodsTiltFactor2 = 1+this.f_FoodsTiltFactor2 * 7 / m_FoodsList.Count;
			}
			// Food i is offset horizontally by 1.4 × ratio^i times the model-frame velocity scaled
			// by f_FoodsTiltFactor, so higher foods slide further; at forward speed 3 the first
			// moves 0.0168 and the second 0.0235.
			for (int i=0;i<m_FoodsList.Count;++i) {
				Transform t = (Transform)m_FoodsList[i];
				// A destroyed food leaves a null entry that is logged and skipped without
				// advancing the ratio.
				if(t != null){

					// Foods from index 4 also get an Euler tilt of (i-3) times the velocity turned
					// 90° about y and scaled by 1.1. Forward speed 3 tilts the food at index 5 by
					// 6.6°, and lower foods keep their rotation.
					if(i > 3){		//从第5个食物开始算旋转值
						//按食物id，对食物做倾斜变化（左右）
						t.localEulerAngles = new Vector3(vec_FoodsTiltDirect.x * (i-3),0,vec_FoodsTiltDirect.z * (i-3));
					}

					//按食物id,对食物做倾斜变化（前后倾斜）
					t.localPosition = new Vector3(TempFoodsTiltFactor * vec_FoodsTiltDirect2.x,t.localPosition.y,TempFoodsTiltFactor * vec_FoodsTiltDirect2.z);

					TempFoodsTiltFactor *= f_FoodsTiltFactor2;

				}
				else
				{
					Debug.Log("can't not find food , bug ------daldania ");
				}

			}
						
		}
	}
	
	
	//动画播放
	public void AnimationPlaying()
	{
		// Playback speed is speed × 0.3, capped at 0.9: speed 2 plays at 0.6, and 3 or more plays
		// at 0.9.
		if(rigidbody.velocity.magnitude * f_AnimationPlaySpeedFactor < f_AnimationPlayMaxSpeed){
			f_TempAnimationPlaySpeed = rigidbody.velocity.magnitude * f_AnimationPlaySpeedFactor;
		}
		else
		{
			f_TempAnimationPlaySpeed = f_AnimationPlayMaxSpeed;
		}
		m_Animation.AnimationPlaySpeed( f_TempAnimationPlaySpeed );
		

		if (m_GameStatus == enum_GameStatus.GameWin) {

			// Outside Single_通关模式 a win starts no clip here; it only slows an already playing
			// "throw" to 0.7.
			if(GlobalController.GetThis().m_GameMode == enum_GameMode.Single_通关模式){
				m_PlayerModel.transform.forward = -Camera.main.transform.forward;
				m_Animation.AnimationPlaySpeed( 1.0f );
				m_Animation.play("win",WrapMode.Loop);

			}
			else {

				if(m_Animation.m_Animation.IsPlaying("throw")){
					m_Animation.AnimationPlaySpeed( 0.7f );
				}
			
			}

		} else if (m_GameStatus == enum_GameStatus.GameFail) {
			// A fail zeroes the velocity on every call before facing the camera and looping
			// "lose".
			rigidbody.velocity = Vector3.zero;
			m_PlayerModel.transform.forward = -Camera.main.transform.forward;
			m_Animation.AnimationPlaySpeed( 1.0f );
			m_Animation.play("lose",WrapMode.Loop);
		}
		else if(rigidbody.velocity.magnitude > 2.5f){
			// Above speed 2.5, forward velocity more than 3 times the sideways part plays
			// "forward", else "right" or "left" by its sign; (0.3, 0, 0.95) in local terms gives
			// 3.17, "forward". Zero sideways divides by zero, giving infinity, so also "forward".
			if(Mathf.Abs(Vector3.Dot(rigidbody.velocity.normalized,transform.forward) /Vector3.Dot(rigidbody.velocity.normalized,transform.right))
			   > f_TransitionAnimationSpeed){		//用玩家方向与正前方向点乘 / 玩家方向与右方向点乘，设为m。合理的转弯（前进）1 < m < 2
				m_Animation.play("forward",WrapMode.Loop);
			}
			else
			{
				if(Vector3.Dot(rigidbody.velocity.normalized,transform.right) >0){		//玩家方向与右方向点乘
					m_Animation.play("right",WrapMode.Loop);
				}
				else
				{
					m_Animation.play("left",WrapMode.Loop);
				}
			}
		}
		else{
			m_Animation.play("forward",WrapMode.Loop);
		}


	}


	//声音播放
	protected void SoundPlay()
	{
		// A new play starts only when none is running, so pitch and volume stay fixed for each
		// play; pitch is 1 + (speed - 1) / 2, so speed 3 gives 2.
		if(rigidbody.velocity.magnitude > 1 && as_Audio.isPlaying == false){
			as_Audio.pitch = (rigidbody.velocity.magnitude-1)/2+1;
			as_Audio.volume =  GlobalController.m_CurrentGameSettings.f_SoundVolume;
			as_Audio.Play();
		}
	}


	public void UnHideHead()
	{
		m_headMesh.renderer.enabled = true;
	}
	public void HideHead()
	{
		m_headMesh.renderer.enabled = false;
	}


	//角色受力
	public void AddForce(Vector3 vec_Direciton,float f_Power)
	{
		// VelocityChange ignores mass, so the velocity changes by exactly direction × power; the
		// speed cap applies only when PlayerMove next runs.
		rigidbody.AddForce(vec_Direciton * f_Power,ForceMode.VelocityChange);
	}

	public Vector3 GetCurAcceleration()
	{
		return vec_CurAcceleration;
	}

	public Vector3 GetPlayerSpeed()
	{
		return vec_MoveSpeed;
	}

	//设置控制支持
	public static void SetController()
	{
		// Types 0 to 3 pick a mode and joystick setup; any other value changes nothing. Only types
		// 0 and 2 set offset_X, so types 1 and 3 keep the last neutral tilt.
		switch(GlobalController.m_CurrentGameSettings.i_ControlType){
		case 0:
			m_ControlWay = enum_ControlWay.GravitySense;
			offset_X = -0.65f;
			JoyStickController.SetJoyStickEnable(false);
			JoyStickController.SetIsCanMove(false);
			
			break;
		case 1:
			m_ControlWay = enum_ControlWay.JoyStick;
			JoyStickController.SetJoyStickEnable(true);
			JoyStickController.SetIsCanMove(false);
			
			break;
			
		case 2:
			m_ControlWay = enum_ControlWay.GravitySense2;
			offset_X = 0.0f;
			JoyStickController.SetJoyStickEnable(false);
			JoyStickController.SetIsCanMove(false);
			
			break;
		case 3:
			m_ControlWay = enum_ControlWay.JoyStick2;
			JoyStickController.SetJoyStickEnable(true);
			JoyStickController.SetIsCanMove(true);
			
			break;
		default:
			break;
			
		}
	}

	public void SetCanControl(bool isCan)
	{
		b_PlayerControl = isCan;
	}
}
