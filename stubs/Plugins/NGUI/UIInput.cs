// Replacement for NGUI's UIInput, written from the game's callers: a text field holding what was typed.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string text = "";
}
