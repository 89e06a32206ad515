/*
 * Attaches a text bubble to the given object at a fixed local offset, shows the text, and destroys
 * the bubble after four seconds.
 */
using UnityEngine;

public class UI_BublleTaskTips : MonoBehaviour
{
    public UISprite sprite_BG;
    public UILabel label_Descript;
    private Vector3 vec3_RelativePos = new Vector3(160, -52, 0);
    
    public void Init(GameObject go,string s)
    {
        transform.parent = go.transform;
        transform.localPosition = vec3_RelativePos;
        transform.localScale = Vector3.one;
        label_Descript.text = s;
        Destroy(gameObject, 4f);
    }
}
