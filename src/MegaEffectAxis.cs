/// <summary>
/// Limits the choice to X, Y or both as XY; Z is not offered.
/// </summary>
public enum MegaEffectAxis		
	{
		X, Y, XY
	}
