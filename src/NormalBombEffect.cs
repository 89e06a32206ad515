/*
 * Sets its sound volume from game settings and destroys itself after one second.
 */
using UnityEngine;

public class NormalBombEffect : MonoBehaviour {
    void Awake()
    {
        audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
        Destroy(gameObject, 1);
    }
}
