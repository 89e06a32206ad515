/*
 * Lowers this object by a given height over a given time, then lands exactly on the end point and
 * removes only this component. Init starts the motion, and t must be non-zero.
 */
using UnityEngine;

public class Effect_FallDown : MonoBehaviour {

    private float f_Height;
    private float f_CurFallHeight;
    private float f_Time;

    private bool b_Begin = false;

	// Use this for initialization

    public void Init(float h, float t)
    {
        f_Height = h;
        f_Time = t;
        b_Begin = true;
    }

	// Update is called once per frame
	void Update () {
        if (b_Begin)
        {
            f_CurFallHeight += f_Height / f_Time * Time.deltaTime;
            transform.localPosition -= new Vector3(0, f_Height / f_Time * Time.deltaTime, 0);
            if (f_CurFallHeight >= f_Height)
            {
                // Adds back the last frame's overshoot so that the total drop is exactly f_Height.
                transform.localPosition += new Vector3(0, f_CurFallHeight - f_Height, 0);
                b_Begin = false;
                Destroy(this);
            }
        }
	}
}
