// Replacement for NGUI's UIImageButton: keeps the sprite names for its normal, hover and pressed looks.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}
