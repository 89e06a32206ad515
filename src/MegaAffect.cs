/// <summary>
/// Every single, paired and triple combination of X, Y and Z, with None last.
/// </summary>
public enum MegaAffect
{
    X,		
	Y,		
	Z,		
	XY,		
	XZ,		
	YZ,		
	XYZ,	
	None
}
