// Replacement for NGUI's UITexture: a widget showing a texture (mainTexture is kept, not drawn).
public class UITexture : UIWidget
{
}
