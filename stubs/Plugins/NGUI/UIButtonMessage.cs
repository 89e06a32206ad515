// Replacement for NGUI's UIButtonMessage, written from the game's callers: a button that, when
// clicked (the message "OnClick" sent to its GameObject, as NGUI's camera does), sends functionName
// to target (its own GameObject when target is null), with the button's GameObject as argument.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
