		
/// <summary>
/// Selects one of four colour channels: red, green, blue or alpha.
/// </summary>
public enum MegaChannel		
	{
	Red, Green, Blue, Alpha
	}
