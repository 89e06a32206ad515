/*
 * Pulses the alpha of one color property on this object's material every frame and keeps its RGB.
 * The enum picks which shader property is read and written. The alpha follows a triangle wave
 * between alphaMin and alphaMax.
 */
using UnityEngine;

public class Effect_Alpha : MonoBehaviour {
    public enum TEX_ALPHA {Tint_Alpha,Base_Alpha,Decal_Alpha, Three_Alpha};

    public TEX_ALPHA alpha;

    public float alphaMin;

    private float duration = 1.0f;
    public float alphaMax = 0.5f;
    public float speed = 1.0f;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        string alphaTex = "_TintColor";
        switch (alpha)
        {
            case TEX_ALPHA.Tint_Alpha:
                alphaTex = "_TintColor";
            break;
            case TEX_ALPHA.Base_Alpha:
                alphaTex = "_Color";
                break;
            case TEX_ALPHA.Decal_Alpha:
                alphaTex = "_SecondColor";
            break;
            case TEX_ALPHA.Three_Alpha:
                alphaTex = "_ThreeColor";
                break;
        }
        Color color = this.transform.renderer.material.GetColor(alphaTex);
        // PingPong over a duration of 1 gives 0→1→0 with a period of 2/speed seconds. E.g. speed 1
        // at time 0.25 gives 0.25, which alphaMin 0 and alphaMax 0.5 turn into 0.125.
        float tempAlpha = Mathf.PingPong((Time.time) * speed, duration) / duration;

        // 范围变换更改代码
        tempAlpha = tempAlpha * (alphaMax - alphaMin) + alphaMin;

        this.transform.renderer.material.SetColor(alphaTex, new Color (color.r,color.g,color.b,tempAlpha));
	}
}
