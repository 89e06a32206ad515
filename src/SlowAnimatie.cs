/*
 * Sets the playback speed of the animation state named s_Name to f_Speed once, at Start.
 */
using UnityEngine;

public class SlowAnimatie : MonoBehaviour {
    public string      s_Name = "Take 001";
    public float f_Speed = 0.2f;
    
	// Use this for initialization
	void Start ()
	{
        animation[s_Name].speed=f_Speed;
	}
}
