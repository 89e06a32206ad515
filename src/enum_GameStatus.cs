	/// <summary>
	/// Game states 0 to 5, from the GameNotStart default through GameCountDownLock.
	/// </summary>
	public enum enum_GameStatus
	{
		GameNotStart = 0 , 
		GamePlaying 	= 1,
		GameFail 		= 2,
		GameWin 		= 3 ,
		GameStop 		= 4 , 
		GameCountDownLock = 5 , 
	}
