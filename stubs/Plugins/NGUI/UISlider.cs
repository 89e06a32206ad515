// Replacement for NGUI's UISlider, written from the game's callers: a value 0..1 and the bar's full
// size in pixels. Each change of the value sends functionName with the new value to eventReceiver,
// if set (the volume sliders call e.g. UpdateMusicVolume(float) this way).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public Vector2 fullSize = new Vector2(200f, 20f);
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (v == mValue) return;
			mValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
		}
	}
}
