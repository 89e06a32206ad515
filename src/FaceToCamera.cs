/*
 * Each frame, turns this object to face opposite the main camera's forward.
 */
using UnityEngine;

public class FaceToCamera : MonoBehaviour 
{
    private void Update()
    {
        transform.forward = -Camera.main.transform.forward;
    }
}
