/// <summary>
/// Solo (0), team (1) or two players on one screen (2) in online rooms.
/// </summary>
public enum enum_NetGameMode
	{
		MODE_个人模式 = 0,
		MODE_组队模式 = 1,
		MODE_同屏双人 = 2,
		
	};
