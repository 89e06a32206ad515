using UnityEngine;

/// <summary>
/// Debug output from the Android code paths.
/// </summary>
public class TestAndroid
{
	public static void debug(string message)
	{
		Debug.Log("[Android] " + message);
	}
}
