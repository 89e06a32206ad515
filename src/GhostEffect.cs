/*
 * Sets its audio volume from the game settings and, while a target is set, moves to the target's
 * position each frame.
 */
using UnityEngine;
public class GhostEffect : MonoBehaviour {
    [HideInInspector]
    public Transform target;
    void Awake()
    {
        audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
    }
    void Update()
    {
        if (target)
        {
            transform.position = target.position;
        }
    }
}
