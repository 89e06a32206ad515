/*
 * Every tenth frame, turns this object against the camera's flattened forward, keeping it upright.
 */
using UnityEngine;

public class FaceToCamera2 : MonoBehaviour 
{
    private void Update()
    {
        if (Time.frameCount % 10 == 0 && Camera.mainCamera)
        {
            transform.forward = new Vector3(-Camera.main.transform.forward.x, 0, -Camera.main.transform.forward.z).normalized;
        }
    }
}
