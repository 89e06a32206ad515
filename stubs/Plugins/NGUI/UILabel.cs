// Replacement for NGUI's UILabel, written from the game's callers: a widget holding its text and font.
public class UILabel : UIWidget
{
	public string text = "";
	public UIFont font;
}
