/*
 * Sets the effect's audio to the global sound volume and removes the object one second after it
 * wakes.
 */
using UnityEngine;

public class TimeBomEffect : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
    {
        audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
        Destroy(this.gameObject, 1);
	}
}
