/// <summary>
/// Three star rating kinds, values 0 to 2, all sharing one prefix.
/// </summary>
public enum enum_StarLevelType
	{
		星级评定类型_累计总数 = 0  , 
		星级评定类型_连续事件 = 1 , 
		星级评定类型_单次事件 = 2 , 
	};
