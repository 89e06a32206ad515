/// <summary>
/// Three Humburg variants: Humburg_Normal 0, Humburg_Red 1, Humburg_Blue 2.
/// </summary>
public enum enum_HumburgMode
	{
		Humburg_Normal = 0,
		Humburg_Red = 1 , 
		Humburg_Blue = 2 , 
		
		
	}
