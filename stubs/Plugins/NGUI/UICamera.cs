// Replacement for NGUI's UICamera, written from the game's callers. Only the project's own static
// additions are called: a stack of camera tags that decides which UI cameras take input. A pop-up
// ("spring" UI) pushes its tag when it opens; then only the UICameras on objects with that tag are
// enabled. Closing it goes back to the tag below; with the stack empty every UI camera is enabled
// (the plain screen, e.g. the hall's main page). The stack outlives scene loads, like any static.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> cameras = new List<UICamera>();
	static readonly List<string> tags = new List<string>();

	void Awake()
	{
		if (!cameras.Contains(this)) cameras.Add(this);
	}

	void OnDestroy()
	{
		cameras.Remove(this);
	}

	// Pushes tag and lets only the UI cameras with that tag take input.
	public static void SetEnableCameraByTag(string tag)
	{
		tags.Add(tag);
		Apply();
	}

	// Closes the top pop-up: pops exactly one tag (stacked message boxes each pop their own) and gives
	// input back to the tag below, or to all UI cameras when none is left. Empty stack: only re-enables.
	public static void ReturnBackUICamera()
	{
		if (tags.Count > 0) tags.RemoveAt(tags.Count - 1);
		Apply();
	}

	// Closes a whole panel (used by the hall's panels and confirm dialogs): pops the top tag together
	// with any copies of the same tag right beneath it (a panel opened twice), so input goes back to
	// the previous different tag, or to all UI cameras. Empty stack: only re-enables.
	public static void ReturnBackUICameraEX()
	{
		if (tags.Count > 0)
		{
			string top = tags[tags.Count - 1];
			while (tags.Count > 0 && tags[tags.Count - 1] == top) tags.RemoveAt(tags.Count - 1);
		}
		Apply();
	}

	// Clears the stack and enables every UI camera.
	public static void ResetEnableCamera()
	{
		tags.Clear();
		Apply();
	}

	// True while a pop-up's camera has the input (the stack is not empty); the 3D controls then ignore touches.
	public static bool IsShowSpringUI()
	{
		return tags.Count > 0;
	}

	// The stack itself, bottom first; the last entry is the tag that has the input.
	public static List<string> GetCameraTagList()
	{
		return tags;
	}

	static void Apply()
	{
		cameras.RemoveAll(c => c == null);
		string top = tags.Count > 0 ? tags[tags.Count - 1] : null;
		foreach (UICamera cam in cameras)
			cam.enabled = top == null || cam.gameObject.tag == top;
	}
}
