using UnityEngine;

/// <summary>
/// Keeps a wing effect on its target's position each frame and turns it to face away from the
/// camera's horizontal forward, but only while a main camera exists. Its audio is set to the global
/// sound volume on wake.
/// </summary>
public class WingBufferEffect : MonoBehaviour {

    [HideInInspector]
    public Transform target;

	// Use this for initialization
	void Awake ()
    {
        audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;

	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Camera.mainCamera)
        {            
            transform.forward = new Vector3(-Camera.main.transform.forward.x, 0, -Camera.main.transform.forward.z);
        }

        if (target)
        {
            transform.position = target.position;
        }
	}
}
