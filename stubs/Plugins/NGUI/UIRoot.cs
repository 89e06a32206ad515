// Replacement for NGUI's UIRoot: keeps the UI's manual height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}
