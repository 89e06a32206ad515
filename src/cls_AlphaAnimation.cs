/*
 * Fades an attached sprite and/or label in and out every frame.
 */
using UnityEngine;

public class cls_AlphaAnimation : MonoBehaviour 
{
	private UISprite sprite;
	private UILabel label;

	void Start()
	{
		sprite = this.GetComponent<UISprite>();
		label = this.GetComponent<UILabel>();
	}
	
	void Update()
	{
		// Alpha swings from 0 to 1 and back every π/4, about 0.79 seconds.
		if(sprite) sprite.alpha = Mathf.Abs(Mathf.Sin(Time.time * 4.0f));
		if(label) label.alpha = Mathf.Abs(Mathf.Sin(Time.time * 4.0f));
	}
}
