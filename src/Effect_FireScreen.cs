/*
 * Sets up sprite groups around the screen edges. The left and right groups are placed at the
 * edges, and ChangeColor tints every direct child sprite of all four groups. Start makes them
 * fully transparent red. Each child must have a UISprite.
 */
using UnityEngine;

// 此脚本是用户guide触碰其他UI，提示的特效
public class Effect_FireScreen : MonoBehaviour {

    public GameObject go_Left;
    public GameObject go_Right;
    public GameObject go_Up;
    public GameObject go_Down;

	// Use this for initialization
	void Start () {
        float f_ratio = (float)Screen.width / (float)Screen.height;

        // This is the width in UI units for a 768-unit-tall screen. E.g. 1024x768 gives 1024,
        // which puts the sides at ±512.
        float f_Width = 768.0f * f_ratio;

        go_Left.transform.localPosition = new Vector3(-f_Width / 2, 0, 0);
        go_Right.transform.localPosition = new Vector3(f_Width / 2, 0, 0);

        ChangeColor(new Color(1.0f, 0.0f, 0.0f, 0.0f));
	}

    public void ChangeColor(Color color)
    {
        foreach(Transform t in go_Left.transform)
        {
            t.GetComponent<UISprite>().color = color;
        }
        foreach (Transform t in go_Right.transform)
        {
            t.GetComponent<UISprite>().color = color;
        }

        foreach (Transform t in go_Up.transform)
        {
            t.GetComponent<UISprite>().color = color;
        }
        foreach (Transform t in go_Down.transform)
        {
            t.GetComponent<UISprite>().color = color;
        }
    }
}
