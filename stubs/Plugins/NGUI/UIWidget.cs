// Replacement for NGUI's UIWidget, written from the game's callers: a plain widget that keeps its
// colour, alpha and texture (nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	Texture mTexture;

	// Alpha is the colour's alpha channel.
	public float alpha
	{
		get { return color.a; }
		set { color = new Color(color.r, color.g, color.b, value); }
	}

	public virtual Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}
