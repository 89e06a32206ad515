/*
 * Sets its audio volume from the game settings, destroys itself after f_LeftTime seconds and
 * meanwhile follows m_Target horizontally while keeping its own height.
 */
using UnityEngine;

public class LightningEffectController : MonoBehaviour {
    public Transform m_Target;
    public float f_LeftTime = 1f;
    void Awake()
    {
        audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
        Destroy(gameObject, f_LeftTime);
    }
    void Update()
    {
        if (m_Target)
        {
            transform.position = new Vector3(m_Target.position.x, transform.position.y, m_Target.position.z);
        }
    }
}
