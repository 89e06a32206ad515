/*
 * Static shake sequence shared by all callers: BeginShake arms it with a margin unless one is
 * running, CameraIsShaking reports it, and each CameraShakePosition call steps a counter through
 * eight fixed offsets, clearing the flag on the eighth.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	private static bool b_CameraShake = false;
	private static float f_CameraShakeMargin = 0.1f;
	
	private static int i_CameraShakeFlag = 0;
	#region camera shake function
	public static bool CameraIsShaking()
	{
		return b_CameraShake;
	}
	
	public static void BeginShake(float margin = 0.1f)
	{
		if(!b_CameraShake)
		{
			f_CameraShakeMargin = margin;
			b_CameraShake = true;
			i_CameraShakeFlag = 0;
		}
	}
	
	public static Vector3 CameraShakePosition()
	{
		// The counter is reset by BeginShake; with margin 0.1 the offsets run 0.2 up, 0.2 down,
		// 0.1 back, 0.1 forward, 0.3 up, 0.3 down, 0.2 back, then 0.2 right.
		i_CameraShakeFlag ++;
		Vector3 vec_Tempp = new Vector3();
		switch(i_CameraShakeFlag)
		{
			case 1:
				vec_Tempp = Vector3.up*f_CameraShakeMargin*2;
				break;
			case 2:
				vec_Tempp = Vector3.up*-f_CameraShakeMargin*2;
				break;	
			case 3:
				vec_Tempp = Vector3.forward*-f_CameraShakeMargin;
				break;
			case 4:
				vec_Tempp = Vector3.forward*f_CameraShakeMargin;
				break;
			case 5: 
				vec_Tempp = Vector3.up*f_CameraShakeMargin*3;
				break;
			case 6:
				vec_Tempp = Vector3.up*-f_CameraShakeMargin*3;
				break;	
			case 7:
				vec_Tempp = Vector3.forward*-f_CameraShakeMargin*2;
				break;
			case 8:
				b_CameraShake = false;
				vec_Tempp = Vector3.right*f_CameraShakeMargin*2;
				break;			
		}
		return vec_Tempp;
	}
	#endregion
}
