/*
 * Plays an intro camera flight through JSON waypoints read from SingleModeManager's s_SliderInfo,
 * then tells the manager the game may start. BeginSliding parses the waypoints, saves the camera's
 * current pose as the final pose and snaps to the first waypoint. Update then steps Sliding each
 * frame, lerping one segment at a time and finally back to the saved pose. Any touch or mouse
 * press skips straight to SliderDone, while finishing normally calls it 3 seconds later.
 */
using UnityEngine;
using JsonFx.Json;

public class cls_CameraSlider : MonoBehaviour
{
    Vector3 vec_CurStartPositon;
    Vector3 vec_CurAimPostion;
    
    Quaternion qua_CurStartRotation;
    Quaternion qua_CurAimRotation;
    
    Vector3 vec_FinalPosition;
    Quaternion qua_FinalRotation;
    
    /// <summary>
    /// Restarts at 0 for each segment; i_CurSliderRoad indexes the segment's start waypoint.
    /// </summary>
    float f_SlideTime = 0;
    int i_CurSliderRoad = 0;
    cls_CameraSliderObject[] CameraSlidersInfo;
    bool b_Begin = false;
    
	void Update ()
    {
	    if(!b_Begin)
            return;

        if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
        {
            SliderDone();
            // Disabling stops Update, so the skip calls SliderDone only once.
            enabled = false;
            return;
        }
        Sliding();
	}
    
    // 更新反复动画
    private void Sliding()
    {
        f_SlideTime += Time.deltaTime;
        
        // The end is reached once the camera is back at the stored final pose; the game then
        // starts 3 seconds later.
        if (transform.position != vec_FinalPosition)
        {
            // The factor is time times segment speed, so a speed of 0.5 takes 2 seconds; Lerp
            // clamps at 1, which lets the position match the aim exactly.
            transform.position = Vector3.Lerp(vec_CurStartPositon, vec_CurAimPostion, f_SlideTime * CameraSlidersInfo[i_CurSliderRoad].f_SliderSpeed);
            transform.rotation = Quaternion.Lerp(qua_CurStartRotation, qua_CurAimRotation, f_SlideTime * CameraSlidersInfo[i_CurSliderRoad].f_SliderSpeed);

            if (transform.position == vec_CurAimPostion && vec_CurAimPostion != vec_FinalPosition)
            {
                i_CurSliderRoad += 1;
                
                f_SlideTime = 0;
                
                vec_CurStartPositon = CameraSlidersInfo[i_CurSliderRoad].getPostion();
                qua_CurStartRotation = CameraSlidersInfo[i_CurSliderRoad].getRotation();
                
                // After the last waypoint, the final segment returns to the saved pose.
                if (i_CurSliderRoad < CameraSlidersInfo.Length - 1)
                {
                    vec_CurAimPostion = CameraSlidersInfo[i_CurSliderRoad + 1].getPostion();
                    qua_CurAimRotation = CameraSlidersInfo[i_CurSliderRoad + 1].getRotation();
                }
                else
                {
                    vec_CurAimPostion = vec_FinalPosition;
                    qua_CurAimRotation = qua_FinalRotation;
                }
            }
        }
        else
        {
            // Disabling stops further calls, so this is scheduled once; Invoke still fires on a
            // disabled component.
            Invoke("SliderDone", 3);
            enabled = false;
        }
    }
    
    // 开始镜头动画
    public void BeginSliding()
    {
        b_Begin = true;

        // 读取信息
        string str_SliderInfo = SingleModeManager.GetThis().s_SliderInfo;
        // With no waypoint data, the game starts right away.
        if (str_SliderInfo == string.Empty || str_SliderInfo.Length == 0)
        {
            SliderDone();
            enabled = false;
            return;
        }
        
        // 读取关卡Json配置
        CameraSlidersInfo = JsonReader.Deserialize<cls_CameraSliderObject[]>(str_SliderInfo);
        
        // 初始化各种位置角度信息
        vec_FinalPosition = transform.position;
        // The pose the camera had before the intro becomes the end of the flight.
        qua_FinalRotation = transform.rotation;
          
        vec_CurStartPositon = CameraSlidersInfo[0].getPostion();
        // The first segment runs from entry 0 to entry 1.
        vec_CurAimPostion = CameraSlidersInfo[1].getPostion();
        
        qua_CurStartRotation = CameraSlidersInfo[0].getRotation();
        qua_CurAimRotation = CameraSlidersInfo[1].getRotation();
        
        transform.position = CameraSlidersInfo[0].getPostion();
        transform.rotation = CameraSlidersInfo[0].getRotation();
    }

    private void SliderDone()
    {
        SingleModeManager.GetThis().GameGetReadyStart();
    }
}
