/// <summary>
/// Solo (0) or team (1) play in online rooms.
/// </summary>
public enum enum_NetGameMode
	{
		MODE_个人模式 = 0,
		MODE_组队模式 = 1,
		
	};
