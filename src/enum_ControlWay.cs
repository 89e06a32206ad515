/// <summary>
/// Six control input ways, Keyboard at 0 to GravitySense2 at 5, with second variants paired.
/// </summary>
public enum enum_ControlWay
	{
		Keyboard = 0 ,
		Mouse = 1 , 
		JoyStick = 2 , 
		JoyStick2 = 3 ,
		GravitySense = 4 ,
		GravitySense2 = 5 ,
	}
