// Replacement for NGUI's UIScrollBar: keeps the scroll position, 0 (top) .. 1 (bottom).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	float mValue;

	public float scrollValue
	{
		get { return mValue; }
		set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}
