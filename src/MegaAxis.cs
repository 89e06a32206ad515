		
/// <summary>
/// One of three axes, X, Y or Z, with X as the zero default.
/// </summary>
public enum MegaAxis	
	{ 
		X, Y, Z 
	}
