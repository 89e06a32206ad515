/*
 * Floats a label upward while it grows and fades; ShowTextUP attaches this component to the
 * label's object on first use and reuses it afterwards.
 */
using UnityEngine;

public class cls_ShowTextAnim : MonoBehaviour {
	public UILabel label_Show;
	public float f_moveSpeed = 0.1f;
	
	public static void ShowTextUP (string content, UILabel label, bool isDestroyFinish = false) {
		cls_ShowTextAnim textAnim = label.gameObject.GetComponent<cls_ShowTextAnim>();
		if (textAnim == null) {
			textAnim = label.gameObject.AddComponent<cls_ShowTextAnim>();
			textAnim.label_Show = label;
		}
		textAnim.ShowText (content,isDestroyFinish);
	}
	public void ShowText (string content, bool isDestroyFinish = false) {
		label_Show.text = content;
		iTween.ScaleTo (gameObject, Vector3.one * 1.5f, 2.0f);
		// Fades alpha from 1 to 0 over one second after a half-second delay, while the scale tween
		// runs for two seconds.
		iTween.ValueTo(gameObject, iTween.Hash ("from", 1, "to", 0, 
		                                         "onupdate", "UpdateLabelAlpha",
		                                         "time", 1f,
		                                         "delay", 0.5f,
		                                         "oncomplete", isDestroyFinish ? "DestroyItSelf" : "DesableItSelf")
		               );
	}

	/// <summary>
	/// Removes only this component, so the label stays in place with its faded alpha and the upward
	/// drift stops.
	/// </summary>
	void DesableItSelf () {
		Destroy (this);
	}
	void DestroyItSelf () {
		Destroy (gameObject);
	}

	void UpdateLabelAlpha (float alpha) {
		label_Show.alpha = alpha;
	}
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (Vector3.up * (Time.deltaTime * f_moveSpeed));
	}
}
