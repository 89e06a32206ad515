/*
 * Sets its audio volume from the game settings on Awake, then destroys its object once 1.2 seconds
 * of frame time have passed.
 */
using UnityEngine;
public class FoodAddEffect : MonoBehaviour
{
    private float f_DestroyTime = 1.2f;
    void Awake()
    {
        audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
    }
    void Update()
    {
        f_DestroyTime -= Time.deltaTime;
        if (f_DestroyTime < 0)
        {
            Destroy(this.gameObject);
        }
    }
}
