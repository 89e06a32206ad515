// Replacement for NGUI's UITweener, written from the game's callers: a tween that advances in Update
// from the moment it is enabled. factor runs 0..1 over duration; Once stops at 1 and disables the
// tween, Loop starts again at 0, PingPong goes back and forth. Subclasses apply the factor.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public float duration = 1f;
	public Style style = Style.Once;

	float mTime;

	// The tween's current position, 0..1 (what was last applied).
	public float factor { get; private set; }

	void OnEnable()
	{
		mTime = 0f;
	}

	void Update()
	{
		mTime += Time.deltaTime;
		float t = duration > 0f ? mTime / duration : 1f;
		bool finished = false;
		if (style == Style.Once)
		{
			if (t >= 1f) { t = 1f; finished = true; }
		}
		else if (style == Style.Loop) t = t - (float)System.Math.Floor(t);
		else { t = t % 2f; if (t > 1f) t = 2f - t; }
		factor = t;
		OnUpdate(t);
		if (finished) enabled = false;
	}

	protected abstract void OnUpdate(float factor);
}
