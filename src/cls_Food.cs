/*
 * Food component with a hidden ID, i_Integral defaulting to 5, and a height.
 */
using UnityEngine;

public class cls_Food : MonoBehaviour
{
    [HideInInspector]
    public int i_ID;
    public int i_Integral = 5;
    public float f_hight = 0.1f; //高度
}
