/// <summary>
/// Two handle kinds, Position or Free, with Position as the zero default.
/// </summary>
public enum MegaHandleType
	{
		Position, Free
	}
