		
/// <summary>
/// The same channel order as MegaChannel, with None added after Alpha at four.
/// </summary>
public enum MegaWeightChannel		
	{
		Red, Green, Blue, Alpha, None
	}
