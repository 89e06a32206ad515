// Stand-in for the Standard Assets image effects BlurEffect and MotionBlur: plain Behaviours (the game only
// switches them on and off); nothing is drawn.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
	public int iterations = 3;
	public float blurSpread = 0.6f;
}

public class MotionBlur : MonoBehaviour
{
	public float blurAmount = 0.8f;
	public bool extraBlur;
}
