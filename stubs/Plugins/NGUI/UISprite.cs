// Replacement for NGUI's UISprite, written from the game's callers: a widget holding the sprite name,
// its atlas, its fill amount and its kind (src/UITiledSprite.cs overrides the kind).
public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	public string spriteName = "";
	public UIAtlas atlas;
	Type mType = Type.Simple;
	float mFill = 1f;

	public virtual Type type { get { return mType; } set { mType = value; } }

	// Part of the sprite shown, 0..1.
	public float fillAmount
	{
		get { return mFill; }
		set { mFill = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}
