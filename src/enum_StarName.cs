/// <summary>
/// Seven star names numbered 0 to 6, with 空 last at 6.
/// </summary>
public enum enum_StarName
{
	汉堡 = 0 , 
	金币 = 1 , 
	撞击 = 2 , 
	小精灵 = 3 , 
	道具 = 4 , 
	复活 = 5 , 
	空 = 6 , 
}
