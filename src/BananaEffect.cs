/*
 * Blinks its children: every 0.5 seconds each child's active state is flipped. Awake matches the
 * audio volume to the sound setting.
 */
using UnityEngine;

public class BananaEffect : MonoBehaviour {

	float f_DisappearTime = 0.5f;

	
	void Awake () 
	{
		audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
	}
	
	// Update is called once per frame
	void Update () {
		
		f_DisappearTime -= Time.deltaTime;
		
		if(f_DisappearTime<0)
		{
			foreach(Transform child in transform)
			{
				if(child.gameObject.activeSelf)
				{
					child.gameObject.SetActive(false);
				}else{
					child.gameObject.SetActive(true);
				}
			}
			f_DisappearTime=0.5f;
		}
		
	}
}
