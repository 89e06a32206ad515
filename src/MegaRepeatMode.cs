		
/// <summary>
/// Three repeat modes, Loop, Clamp and PingPong, with Loop as the zero default.
/// </summary>
public enum MegaRepeatMode	
	{
		Loop,
		Clamp,
		PingPong,
	}
