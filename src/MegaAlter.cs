		
/// <summary>
/// Three choices, Offset, Scale or Both, with Offset as the zero default.
/// </summary>
public enum MegaAlter				
	{
		Offset, Scale, Both
	}
