// Replacement for NGUI's UICheckbox, written from the game's callers: an on/off box. startsChecked is
// its state when it starts (unless code set isChecked before that). A click ("OnClick") toggles it;
// in a radio group (radioButtonRoot set) a click only checks it and unchecks the others of the group.
// Each change sends functionName (default "OnActivate") with the new state to eventReceiver, if set.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	bool mChecked = true;
	bool mStarted;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (!mStarted) startsChecked = value;
			Set(value);
		}
	}

	void Start()
	{
		mStarted = true;
		mChecked = !startsChecked;
		Set(startsChecked);
	}

	void OnClick()
	{
		if (!enabled) return;
		if (radioButtonRoot != null) isChecked = true;
		else isChecked = !mChecked;
	}

	void Set(bool state)
	{
		if (mChecked == state) return;
		mChecked = state;
		if (state && radioButtonRoot != null)
		{
			foreach (UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (other != this && other.radioButtonRoot == radioButtonRoot) other.Set(false);
		}
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
	}
}
