/*
 * Data holder for one character buff: its type, which the buff manager acts on, its start time and
 * duration, three parameters, and the effect objects shown while it lasts.
 */
using UnityEngine;


public class cls_Buffer
{
    public int i_Group;                     // Buffer的组ID，便于管理，此处暂时不使用
    public enum_CharaterBufferType type;    // Buffer的类型，提供给Buffer管理系统，进行相关操作
    public float f_BeingTime;               // 表示当前Buffer开始时间
    public float f_LastTime;                // 表示当前Buffer的持续时间
    public float f_Param1;                  // 表示第一个相关参数
    public float f_Param2;                  // 表示第二个相关参数
    public Vector3 vec_BufferParam3;        // 表示第三个相关参数
    public GameObject go_Effect;			// 持续Buff特效
    public GameObject go_UIEffect;          // Buff拾取时从头顶状态特效
}
