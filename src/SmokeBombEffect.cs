/*
 * Sets its audio volume from the game settings once, when it starts.
 */
using UnityEngine;

public class SmokeBombEffect : MonoBehaviour {
    void Start()
    {
        audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
    }
    void Update()
    {
    }
}
