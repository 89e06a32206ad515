// Replacement for NGUI's UIPanel, written from the game's callers: keeps the panel's alpha and clip
// range (centre x, y and size z, w).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public Vector4 clipRange;
}
