/*
 * Tests an Animation component. Both clips are slowed to 0.1 and tilt is set to play once. Update
 * then cross-fades to run while the vertical axis exceeds 0.1, and to tilt otherwise.
 */
using UnityEngine;

public class TestAnimation : MonoBehaviour {
	void Start ()
	{
        animation.wrapMode=WrapMode.Loop;
        animation["An_Panda_Tilt_L_01"].wrapMode=WrapMode.Once;
        animation["An_Panda_Tilt_L_01"].speed=0.1f;
        animation ["An_Panda_Run_01"].speed=0.1f;

        // Nothing plays until the first Update picks a cross-fade.
        animation.Stop();
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (Mathf.Abs(Input.GetAxis("Vertical"))>0.1)
        {
            animation.CrossFade("An_Panda_Run_01");
        }
        else
        {
            animation.CrossFade("An_Panda_Tilt_L_01");
        }
        if (Input.GetButtonDown("Fire1"))
        {
            Debug.Log("test");
            animation.CrossFade("An_Panda_Run_01");
        }
	}
}
