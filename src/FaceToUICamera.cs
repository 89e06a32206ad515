/*
 * Each frame, turns this object against the UI camera's forward, if one is set.
 */
using UnityEngine;

public class FaceToUICamera : MonoBehaviour
{
    public Camera camera_UI;
    
    void Update () 
    {
        if (camera_UI)
        {
            transform.forward = -camera_UI.transform.forward;
        }
    }
}
