/// <summary>
/// Five multiplayer modes 0 to 4; several share names with enum_GameName but differ in value, for
/// example 叠叠乐 is 0 here and 8 there.
/// </summary>
public enum enum_MultiMode
{
	叠叠乐 = 0 ,
	红色之争 = 1 , 
	足球迷 = 2 , 
	智取敌营     = 3 , 
	一起送汉堡 = 4 , 

}
