/// <summary>
/// Nine direction values numbered 0 to 8; 1 to 4 are single directions and 5 to 8 combined ones.
/// </summary>
public enum enum_CONTROLLER_Direct{
	
	Control_空			= 0,
	Control_左    		= 1,
	Control_右    		= 2,	
	Control_上      	= 3,
	Control_下     		= 4,
	Control_左上  		= 5,
	Control_右上   		= 6,
	Control_左下   		= 7,
	Control_右下   		= 8,
}
