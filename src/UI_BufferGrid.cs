/*
 * Shows a countdown. Init sets the duration, the icon sprite and the component references. After
 * that, each frame shrinks a filled sprite and shows the whole seconds left.
 */
using UnityEngine;

public class UI_BufferGrid : MonoBehaviour
{
    public GameObject go_Effect;
    public GameObject go_Label;
    public GameObject go_EffectBg;
    private float lastTime = 10f;
    private float curTime;
    private bool b_Init;
    private UIFilledSprite m_Effect;
    private UILabel m_Label;

    // Use this for initialization
    public void Init(float time,string name)
    {
        lastTime = time;
        m_Effect = go_Effect.GetComponent<UIFilledSprite>();
        m_Label = go_Label.GetComponent<UILabel>();
        b_Init = true;
        go_EffectBg.GetComponent<UISprite>().spriteName = name;
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing updates until Init has run, because the UI components are fetched there.
        if (b_Init)
        {
            curTime += Time.deltaTime;
            m_Effect.fillAmount = (lastTime - curTime) / lastTime;
            // Convert.ToInt32 rounds to the nearest whole number, so 2.6 seconds left shows 3. The
            // label stays at 0 once the remaining time rounds below zero.
            if(System.Convert.ToInt32(lastTime - curTime)>=0)
                m_Label.text = System.Convert.ToInt32(lastTime - curTime).ToString();
        }
    }
}
