/// <summary>
/// Five material presets, Ice through Plastic, with Custom last at four.
/// </summary>
public enum MegaMeltMat
	{
		Ice, Glass, Jelly, Plastic, Custom
	}
