/*
 * Drives a follow camera around cameraTarget each frame. Update fades buildings that block the
 * view, then either runs a tween or applies keyboard input, then applies touch, mouse or stick
 * rotation, and finally puts the camera at the look point plus vec_RelativeCoodinate2. That offset
 * is shared state: movement, input and collision handling all rewrite it. The first frames go
 * through InitCameraToTarget until it lines the camera up behind the target's named child, and
 * later frames use CameraMovement. RotationCamera and SetPositionAndLock start tweens, and the
 * locked state stops everything except a running tween.
 */
using UnityEngine;

public class CameraSinglePlay : MonoBehaviour
{
    /// <summary>
    /// Height above cameraTarget.position for the look point `target` used by both movement
    /// methods.
    /// </summary>
    public float f_deltaHight = 1;
    /// <summary>
    /// Multiplier on targetDistance when the offset is rebuilt, so 1 keeps the computed distance
    /// unchanged.
    /// </summary>
    public float f_deltaDistance = 1;
    /// <summary>
    /// Used as units per second for I/K zoom and as degrees per frame for the up/down pitch.
    /// </summary>
    public float f_Speed = 1;
    /// <summary>
    /// Added to the fixed 20 degree pitch that both movement methods force every frame.
    /// </summary>
    public float f_deltaEnger = 0;
    public Transform cameraTarget;
    /// <summary>
    /// Base offset that RotationCamera turns by a yaw to get its tween end position.
    /// </summary>
    public Vector3 vec_RelativeCoodinate = Vector3.zero;
    /// <summary>
    /// Live offset from the look point to the camera; movement rebuilds it each frame and input
    /// rotates it.
    /// </summary>
    Vector3 vec_RelativeCoodinate2 = Vector3.zero;
    public Vector3 vec_CameraRoation = Vector3.zero;
    /// <summary>
    /// Hidden switch that enables or disables RotateControl.
    /// </summary>
    [HideInInspector]
    public bool b_TouchRotateCam = true;

    public float normalDistance = 5.2f;
    /// <summary>
    /// Smoothed camera distance: it eases toward 5.2 when the view is clear, takes the wall hit
    /// distance when blocked, and holds the sentinel 0.01 for overhead mode.
    /// </summary>
    private float targetDistance = 5.2f;
    /// <summary>
    /// Wall state from the last linecast; every change of state resets speed to 0.1.
    /// </summary>
    private bool isCollideWall = false;

    /// <summary>
    /// Easing rate for targetDistance, growing each frame by accSpeed.
    /// </summary>
    private float speed = 1;
    public float accSpeed = 10;

    /// <summary>
    /// The wall linecast reaches this far past the camera, so walls are found before the camera
    /// touches them.
    /// </summary>
    private float deltaDistance = 3;
    /// <summary>
    /// Index (0 or 1) of the touch that currently drives rotation.
    /// </summary>
    private int i_TouchID = 0;
    /// <summary>
    /// Static, so other classes read them through GetScreenVec3 and GetIsInControl: the last
    /// control point and whether a right-half drag or the stick is active.
    /// </summary>
    static Vector3 vec3_Screen;
    static bool isInControl = false;

    private Vector3 camDir;
    private Vector3 target;
    private Vector3 cPos;

    /// <summary>
    /// Layer mask for the wall linecast only; the building check casts against all layers.
    /// </summary>
    public LayerMask hitLayer;

    /// <summary>
    /// Set when a wall comes within 1 unit; it keeps the camera overhead until the line clears.
    /// </summary>
    private bool isCollidePlayer;

    //camera tweening
    bool b_Tweening;
    /// <summary>
    /// Start and end pose for TweenCamera, set by RotationCamera or SetPositionAndLock.
    /// </summary>
    Vector3 vec_StartPosition = Vector3.zero;
    Vector3 vec_StartEuler = Vector3.zero;
    Vector3 vec_TargetPosition = Vector3.zero;
    Vector3 vec_TargetEuler = Vector3.zero;
    /// <summary>
    /// Seconds since the tween started.
    /// </summary>
    float f_TweeningTime = 0; 
    
    /// <summary>
    /// Real-time stamp of the last movement call, so easing ignores Time.timeScale; on the first
    /// call it is 0, so that delta covers all time since startup.
    /// </summary>
    private float f_LastFrameTime = 0;
    
    /// <summary>
    /// Stays false until InitCameraToTarget finds the named child, so it retries every frame until
    /// then.
    /// </summary>
    bool b_InitFaceBackToTarget = false;
    bool b_LockTheCamera = false;
    
    void Update()
    {
        // 锁住镜头
        if(b_LockTheCamera)
        {
            // A locked camera still finishes its tween; SetPositionAndLock relies on this to reach
            // its pose.
            if (b_Tweening)
                TweenCamera();
            
            return;
        }
        
        // With no target, nothing below runs.
        if (cameraTarget)
        {
            // 2.计算阻挡物体
            CalculaHideObjectBeforePlayer();
            
            // 3.T点的摄影机相对坐标转换
            if (b_Tweening)
                TweenCamera();
            else
            {   // L2，L4向前，向后
                if (Input.GetKey(KeyCode.I))
                {
                    vec_RelativeCoodinate2 +=  transform.forward * Time.deltaTime * f_Speed;
                }
                if (Input.GetKey(KeyCode.K))
                {
                    vec_RelativeCoodinate2 -= transform.forward * Time.deltaTime * f_Speed;
                }
                
                // The else-if chain applies only one arrow key per frame, and each key re-syncs
                // the control direction through InitLevelDirection.
                if (Input.GetKey(KeyCode.UpArrow))
                {
                    transform.Rotate(Vector3.left * f_Speed);
                    SingleModeManager.GetThis().InitLevelDirection();
                }else 
                if (Input.GetKey(KeyCode.DownArrow))
                {
                    transform.Rotate(-Vector3.left * f_Speed);
                    SingleModeManager.GetThis().InitLevelDirection();
                }else
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    // Turning the offset and the yaw by the same 1 degree keeps the camera aimed
                    // at the target while it orbits.
                    vec_RelativeCoodinate2 = Quaternion.AngleAxis(1f, Vector3.up) * vec_RelativeCoodinate2; 
                    transform.localEulerAngles += new Vector3(0, 1, 0); 
                    SingleModeManager.GetThis().InitLevelDirection();
                }else
                if (Input.GetKey(KeyCode.RightArrow))
                {
                    vec_RelativeCoodinate2 = Quaternion.AngleAxis(-1f, Vector3.up) * vec_RelativeCoodinate2; 
                    transform.localEulerAngles -= new Vector3(0, 1, 0); 
                    SingleModeManager.GetThis().InitLevelDirection();
                }
            }
            
            // 4.触摸旋转摄像机
            if (b_TouchRotateCam)
                RotateControl();
            
            // 5.镜头根据屏幕看向目标物体
            if (b_InitFaceBackToTarget)
            {
                // The offset is rebuilt first and the position comes from it; shake is added after
                // that, so it never builds up in the offset.
                CameraMovement();
                transform.position = target + vec_RelativeCoodinate2;
                // 震动控制
                if (CameraShake.CameraIsShaking())
                    transform.position += CameraShake.CameraShakePosition();
            }
            else
            {
                // 看向目标
                InitCameraToTarget();
            }
        }
    }

    // 镜头跟随目标到最开始的地方
    public void InitCameraToTarget()
    {
        // Computes a collision-aware offset before the offset is turned to the child's heading.
        CameraMovementEX();
        
        // If the child is missing, the flag stays false and this runs again next frame.
        if (cameraTarget.FindChild("An_Panda_Empty_01"))
        {
            float f_Y = 0;
            float f_BaseY = 0;
            f_BaseY = cameraTarget.FindChild("An_Panda_Empty_01").localEulerAngles.y;
            f_Y = transform.localEulerAngles.y;
            // Turns the offset by the yaw gap between child and camera; for example a child at 90
            // and a camera at 0 turn it 90 degrees about up.
            vec_RelativeCoodinate2 = Quaternion.AngleAxis(f_BaseY - f_Y, Vector3.up) * vec_RelativeCoodinate2;
            
            // Uses a fixed 1 unit of height here instead of f_deltaHight.
            transform.position = cameraTarget.position + Vector3.up + vec_RelativeCoodinate2;
            transform.localEulerAngles = new Vector3(20, 0, 0);
            // Yaw was just zeroed, so this sets the yaw equal to the child's local yaw.
            transform.localEulerAngles += Vector3.up * (cameraTarget.FindChild("An_Panda_Empty_01").localEulerAngles.y - transform.localEulerAngles.y);
            SingleModeManager.GetThis().InitLevelDirection();
            // From now on Update uses CameraMovement instead.
            b_InitFaceBackToTarget = true;
        }
    }
    
    // 检查躲在建筑物后
    // 建筑物半透明
    private void CalculaHideObjectBeforePlayer()
    {
        RaycastHit hit;
        // 发射射线,角色-摄像机间数据
        if (Physics.Linecast(transform.position, (cameraTarget.position), out hit))
        {
            // The linecast has no mask, so only the first collider between camera and target
            // counts, and only if it is named "hideBuilding"; the component is added on first
            // contact and SetCountTime is called with 0.3 on every frame it blocks.
            if (hit.transform.gameObject.name == "hideBuilding")
            {
                HideBuildingController tBuilding = hit.transform.GetComponent<HideBuildingController>();
                if (!tBuilding)
                    tBuilding = hit.transform.gameObject.AddComponent<HideBuildingController>();
                // 开启计时器
                tBuilding.SetCountTime(0.3f);
            }
        }
    }
    
    // 6.5 开关镜头控制
    // v2.0走这套
    private void CameraMovementEX()
    {
        float deltaTime = Time.realtimeSinceStartup - f_LastFrameTime;
        f_LastFrameTime = Time.realtimeSinceStartup;
        
        // Pitch is forced and yaw is kept, so arrow-key pitch does not last past this call.
        transform.eulerAngles = new Vector3(20 + f_deltaEnger, transform.eulerAngles.y, transform.eulerAngles.z);
            
        camDir = transform.forward;
        target = cameraTarget.position + new Vector3(0, f_deltaHight, 0);
        
        RaycastHit hit;

        // Casts from the look point to deltaDistance (3) units behind the camera against hitLayer.
        if (Physics.Linecast(target, transform.position - camDir * deltaDistance, out hit,(int)hitLayer))
        {
            if (!isCollideWall)
                speed = 0.1f;
            isCollideWall = true;
        }
        else
        {
            if (isCollideWall)
                speed = 0.1f;
            isCollideWall = false;
        }

        // speed grows by the factor (1 + deltaTime * accSpeed); for example 0.1 with a delta of
        // 0.02 and accSpeed 10 becomes 0.12.
        speed = speed + deltaTime * speed * accSpeed;
        // With no hit, this is 0 and goes unused, because isCollideWall is false.
        float distance = hit.distance;
        if (isCollideWall && distance < 5.2f)
        {
            if (isCollidePlayer)
            {
                targetDistance = 0.01f;
            }
            else
            {
                targetDistance = (distance > 0) ? distance : 0;
                // A wall within 1 unit switches to overhead mode through the 0.01 sentinel.
                if(targetDistance <= 1)
                {
                    targetDistance = 0.01f;
                    isCollidePlayer = true;
                }
            }
        }
        else
        {
            if (isCollidePlayer)
            {
                isCollidePlayer = false;
                // When leaving overhead mode, the distance starts at 1.5 and then eases back
                // toward 5.2.
                targetDistance = 1.5f;//镜头不卡住，强制让镜头离开锅盖
            }
            else
            {
                // A factor of 1 or more makes Lerp land right on 5.2.
                targetDistance = Mathf.Lerp(targetDistance, 5.2f, deltaTime * speed);
            }
        }
        Debug.DrawLine(target, transform.position, Color.red);

        // Overhead mode puts the camera 4 units straight above the look point, pitched to 89.9;
        // next frame targetDistance is 4, so the sentinel is set again only while the wall still
        // blocks.
        if(targetDistance  == 0.01f)
        {
            targetDistance = 4;
            camDir = Vector3.down;
            transform.eulerAngles = new Vector3(89.9f, transform.eulerAngles.y, transform.eulerAngles.z);
        }


        // The offset points opposite camDir; for example targetDistance 5.2 with f_deltaDistance 1
        // puts the camera 5.2 units behind the look point.
        vec_RelativeCoodinate2 = -targetDistance * f_deltaDistance * camDir;
    }
    
    // v1.0走这套
    private void CameraMovement()
    {
        float deltaTime = Time.realtimeSinceStartup - f_LastFrameTime;
        f_LastFrameTime = Time.realtimeSinceStartup;
        
        transform.eulerAngles = new Vector3(20 + f_deltaEnger, transform.eulerAngles.y, transform.eulerAngles.z);
        
        camDir = transform.forward;
        target = cameraTarget.position + new Vector3(0, f_deltaHight, 0);
        
        RaycastHit hit;

        if (Physics.Linecast(target, transform.position - camDir * deltaDistance, out hit,(int)hitLayer))
        {
            if (!isCollideWall)
                speed = 0.1f;
            isCollideWall = true;
        }
        else
        {
            if (isCollideWall)
                speed = 0.1f;
            isCollideWall = false;
        }

        speed = speed + deltaTime * speed * accSpeed;
        float distance = hit.distance;
        // Same as CameraMovementEX, but with no overhead mode: a blocked camera sits at the hit
        // distance, which can be 0.
        if (isCollideWall && distance < 5.2f)
        {
            targetDistance = (distance > 0) ? distance : 0;
        }
        else
        {
            targetDistance = Mathf.Lerp(targetDistance, 5.2f, deltaTime * speed);
        }
        Debug.DrawLine(target, transform.position, Color.red);
        
        vec_RelativeCoodinate2 = -targetDistance * f_deltaDistance * camDir;
    }
    
    private void ResetCollideWall()
    {
        isCollideWall = false;
    }
    
    // 8.按住手指控制镜头
    private void RotateControl()
    {
        float f_RotateSpeed = 0.6f;
        // With no touch, mouse button or stick input at all, control ends in the else branch.
        if (Input.touchCount > 0 || Input.GetMouseButton(0) || Mathf.Abs(NibiruManager.GetNibiruJoyStick_RX()) > 0.1f)
        {       
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    // A touch starts control only if it begins on the right half of the screen; a
                    // second touch that begins there takes over.
                    if (Input.GetTouch(0).position.x > Screen.width / 2)
                    {
                        i_TouchID = 0;
                        isInControl = true;
                        vec3_Screen = Input.GetTouch(0).position;
                    }
                }
            }
            
            if (Input.touchCount > 1)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Began)
                {
                    if (Input.GetTouch(1).position.x > Screen.width / 2)
                    {
                        i_TouchID = 1;
                        isInControl = true;
                        vec3_Screen = Input.GetTouch(1).position;
                    }
                }
            }
            
            if (Input.GetMouseButtonDown(0))
            {
                if (Input.mousePosition.x > Screen.width / 2)
                {
                    isInControl = true;
                    vec3_Screen = Input.mousePosition;
                }
            }
            
            // && binds tighter than ||, so control ends when the tracked touch index ends.
            if (Input.touchCount > 0 && i_TouchID == 0 && Input.GetTouch(0).phase == TouchPhase.Ended
                || Input.touchCount > 1 && i_TouchID == 1 && Input.GetTouch(1).phase == TouchPhase.Ended)
            {
                isInControl = false;
            }
            if (Mathf.Abs(NibiruManager.GetNibiruJoyStick_RX()) > 0.1f)
            {
                isInControl = true;
            }
            
            if (isInControl)
            {
                if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
                {
                    // With the mouse, yaw turns by 180 * deltaTime * Mouse X degrees (300 * 0.6).
                    vec_RelativeCoodinate2 = Quaternion.AngleAxis(300 * f_RotateSpeed * Time.deltaTime * Input.GetAxis("Mouse X"), Vector3.up) * vec_RelativeCoodinate2;
                    transform.localEulerAngles += new Vector3(0, 300 * f_RotateSpeed * Time.deltaTime * Input.GetAxis("Mouse X"), 0);
                    vec3_Screen = Input.mousePosition;
                }
                else
                {
				    if (i_TouchID == 0 && Input.touchCount > 0)
				    {
				        if(Input.GetTouch(0).position.x > Screen.width / 2){
				            // On touch, yaw turns by 0.6 degrees per pixel of horizontal finger
				            // movement, and only while the finger stays on the right half.
				            vec_RelativeCoodinate2 = Quaternion.AngleAxis(f_RotateSpeed * Input.GetTouch(0).deltaPosition.x, Vector3.up) * vec_RelativeCoodinate2;
				            transform.localEulerAngles += new Vector3(0, f_RotateSpeed * Input.GetTouch(0).deltaPosition.x, 0);
				            vec3_Screen = Input.GetTouch(0).position;
				        }
				    }
				    else
				    if (i_TouchID == 1 && Input.touchCount > 1)
				    {
				        if(Input.GetTouch(1).position.x > Screen.width / 2)
				        {
				            vec_RelativeCoodinate2 = Quaternion.AngleAxis(f_RotateSpeed * Input.GetTouch(1).deltaPosition.x, Vector3.up) * vec_RelativeCoodinate2;
				            transform.localEulerAngles += new Vector3(0, f_RotateSpeed * Input.GetTouch(1).deltaPosition.x, 0);
				            vec3_Screen = Input.GetTouch(1).position;
				        }
				    }
                }
			    // Stick rotation is added on top, and the control direction is re-synced after any
			    // rotation.
			    NibiruCameraControl();
			    // 调整操控器方向
			    SingleModeManager.GetThis().InitLevelDirection();
            }
        }
        else
        {
            isInControl = false;
        }
    }

    // 尼比鲁海神摄像机控制，SPEED的值根据情况修改
    private void NibiruCameraControl()
    {
        // Same 0.1 dead zone on the stick as in RotateControl.
        if (Mathf.Abs(NibiruManager.GetNibiruJoyStick_RX()) > 0.1f)
        {
            float SPEED = 4;
            
            vec_RelativeCoodinate2 = Quaternion.AngleAxis(SPEED * Time.deltaTime * NibiruManager.GetNibiruJoyStick_RX(), Vector3.up) * vec_RelativeCoodinate2;
            transform.localEulerAngles += new Vector3(0, SPEED * NibiruManager.GetNibiruJoyStick_RX(), 0); 
        }
    }
    
    // 7.跟镜头动画
    private void TweenCamera()
    {
        // The lerp factor is f_TweeningTime * 0.7, so it reaches the end at about 1.43 seconds; it
        // stops once the factor reaches 1, leaving the camera at the target pose.
        f_TweeningTime += Time.deltaTime;
        
        if (f_TweeningTime * 0.7f < 1f)
        {
            transform.eulerAngles = Vector3.Lerp(vec_StartEuler, vec_TargetEuler, f_TweeningTime * 0.7f);
            transform.position = Vector3.Lerp(vec_StartPosition, vec_TargetPosition, f_TweeningTime * 0.7f);
        }
        else
        {
            transform.eulerAngles = vec_TargetEuler;
            transform.position = vec_TargetPosition;
            // Clearing the flag hands Update back to input handling, unless the camera is locked.
            b_Tweening = false;
        }
    }
    
    // 6.1 镜头跟随物体进行旋转
    public void RotationCamera(Vector3 vec_Euler)
    {
        vec_StartEuler = transform.eulerAngles;
        // The tween starts from the current offset and ends at the base offset turned by the
        // requested yaw; pitch and roll come from the main camera.
        vec_StartPosition = vec_RelativeCoodinate2; 
        
        vec_TargetEuler = new Vector3(Camera.main.transform.eulerAngles.x, vec_Euler.y, Camera.main.transform.eulerAngles.z); 
        vec_TargetPosition = Quaternion.AngleAxis(vec_Euler.y, Vector3.up) * vec_RelativeCoodinate;
        
        Debug.Log("vec_StartEuler" + vec_StartEuler);
        Debug.Log("vec_TargetEuler" + vec_TargetEuler);
        
        b_Tweening = true;
        // Resets the clock so the tween runs its full length.
        f_TweeningTime = 0;
    }
    
    // 4.如果中途发生镜头对象变化使用它
    public void SetTarget(Transform target)
    {
        // Unlocks so the new target is followed; the initial alignment flag is left as it is.
        UnLockCamera();
        cameraTarget = target;
    }

    // 9.获取控制状态
    public static bool GetIsInControl()
    {
        // The value RotateControl set most recently.
        return isInControl;
    }

    // 10.获取屏幕点
    public static Vector3 GetScreenVec3()
    {
        // Keeps the last point even after control ends.
        return vec3_Screen;
    }
    
    // 12.锁死镜头，在位置表演之后
    public void SetPositionAndLock(Vector3 position, Vector3 eluar)
    {
        // Tweens from the current pose to the given pose and then holds there until UnLockCamera
        // or SetTarget.
        b_LockTheCamera = true;
        b_Tweening = true;
        f_TweeningTime = 0;
        vec_StartPosition = transform.position;
        vec_StartEuler = transform.localEulerAngles;
        vec_TargetPosition = position;
        vec_TargetEuler = eluar;
    }
    
    // 摄像头不动，也不倒
    public void LockCamera()
    {
        b_LockTheCamera = true;
    }

    // 摄像头能动，也能倒
    public void UnLockCamera()
    {
        b_LockTheCamera = false;
    }
}
