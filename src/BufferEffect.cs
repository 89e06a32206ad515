/*
 * Keeps a buffer effect on its target's position each frame, with audio volume taken from the
 * sound setting.
 */
using UnityEngine;

public class BufferEffect : MonoBehaviour {
	
	[HideInInspector]
	public Transform target;

	void Awake () 
	{
		audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
	}
	
	void Update()
	{
		
		if(target)
		{
			transform.position = target.position;
		}
	}
}
