/*
 * Spins the object each frame in local space, in degrees per second: the X flag turns it about the
 * down axis, the Y flag about the right axis and the Z flag about the back axis.
 */
using UnityEngine;

public class Effect_Rotation : MonoBehaviour {
	public bool isRotationY;
	public float rotation_SpeedY;
	public bool isRotationZ;
	public float rotation_SpeedZ;
	public bool isRotationX = true;
	public float rotation_SpeedX = 10;
	
	void Update () {
		if(isRotationX)
		{
			transform.Rotate(Vector3.down*Time.deltaTime*rotation_SpeedX);
		}
		if (isRotationY)
		{
			transform.Rotate(Vector3.right*Time.deltaTime*rotation_SpeedY);
		}
		if (isRotationZ)
		{
			transform.Rotate(Vector3.back*Time.deltaTime*rotation_SpeedZ);
		}
	}
}
