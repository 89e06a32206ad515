/// <summary>
/// Thirteen game names with explicit consecutive values from 0 to 12.
/// </summary>
public enum enum_GameName
{
	吃金币 = 0 , 
	叠汉堡 = 1 , 
	神秘宝箱 = 2 , 
	花式叠汉堡 = 3 , 
	搬运汉堡 = 4 , 
	推油漆桶 = 5 , 
	护送汉堡 = 6 , 
	采汉堡 = 7 , 
	叠叠乐 = 8 , 
	足球迷 = 9 , 
	红色之争 = 10 , 
	智取敌营 = 11 , 
	一起送汉堡 = 12 , 
}
