/*
 * Makes a bar and a particle effect follow the value of the parent's UISlider each frame,
 * stretching the bar along x in step with the filled length.
 */
using UnityEngine;

public class NGUI_SliderEffect : MonoBehaviour {
    public GameObject m_TargetSlider;
	public GameObject m_TargetEffect;
    private UISlider m_SliderComponent;
    private float f_BackgroundLength;
    private float f_CurLength;
    private ParticleRenderer r;
	private Vector3 org_Scale = new Vector3();
    // Use this for initialization
    void Start () 
    {
        m_SliderComponent = transform.parent.GetComponent<UISlider>();
        // 36 units are taken off the slider's full width. Example: a width of 236 and a value of
        // 0.5 give a length of 100 and a local x of 50 for the bar's centre.
        f_BackgroundLength = m_SliderComponent.fullSize.x - 36;
        f_CurLength = m_SliderComponent.sliderValue * f_BackgroundLength;
        r = m_TargetEffect.GetComponent<ParticleRenderer>();
		org_Scale = m_TargetSlider.transform.localScale;
	}
	
	void Update () 
    {
        f_CurLength = m_SliderComponent.sliderValue * f_BackgroundLength;
        m_TargetSlider.transform.localPosition = new Vector3(f_CurLength / 2, 0, 0);
		m_TargetSlider.transform.localScale = new Vector3(org_Scale.x * m_SliderComponent.sliderValue,org_Scale.y,org_Scale.z);

        // Texture scale follows the value, so the texture is cropped rather than squeezed as the
        // bar shrinks.
        m_TargetSlider.renderer.material.mainTextureScale = new Vector2(m_SliderComponent.sliderValue, 1);
        m_TargetEffect.transform.localPosition = new Vector3(f_CurLength / 2, 0, 0);
		m_TargetEffect.transform.localScale = new Vector3(m_SliderComponent.sliderValue,1,1);
	}
}
