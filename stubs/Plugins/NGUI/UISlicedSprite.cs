// Replacement for NGUI's UISlicedSprite: a sprite of the Sliced kind.
public class UISlicedSprite : UISprite
{
	public override Type type { get { return Type.Sliced; } }
}
