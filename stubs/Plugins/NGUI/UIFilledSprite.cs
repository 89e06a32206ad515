// Replacement for NGUI's UIFilledSprite: a sprite of the Filled kind (fillAmount says how much shows).
public class UIFilledSprite : UISprite
{
	public override Type type { get { return Type.Filled; } }
}
