/*
 * Shows the frame rate as a GUILayout label, recomputed every updateInterval seconds of real time,
 * e.g. 30 frames over 0.5 s gives 60.00.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour{
	private float lastInterval; 
	private int frames = 0;
	private float fps ;
	public float updateInterval = 0.5F;
	void Start(){
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}
	
	void Update()
	{
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if (timeNow > lastInterval + updateInterval)
		{
			fps = frames / (timeNow - lastInterval);
			frames = 0;
			lastInterval = timeNow;
		}
	}
	
    void  OnGUI()
    {         
        GUILayout.Label ("FPS:" + fps.ToString("f2"));    
    }

}
