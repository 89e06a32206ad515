// Replacement for Mega-Fiers' MegaMorphBase, written from the game's callers: a morph whose channels
// each keep the percent last set (nothing is deformed). GetPercent reads it back (0 if never set).
using System.Collections.Generic;
using UnityEngine;

public class MegaMorphBase : MonoBehaviour
{
	readonly Dictionary<int, float> percents = new Dictionary<int, float>();

	public void SetPercent(int channel, float percent)
	{
		percents[channel] = percent;
	}

	public float GetPercent(int channel)
	{
		float p;
		return percents.TryGetValue(channel, out p) ? p : 0f;
	}
}
