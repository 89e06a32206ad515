/// <summary>
/// Five mission statuses, each prefixed STATUS_, with explicit values 0 to 4.
/// </summary>
public enum enum_MissionStatus
{
	STATUS_未完成 = 0 , 
	STATUS_已完成 = 1 , 
	STATUS_结束 	= 2 , 
	STATUS_未激活 	 = 3 , 
	STATUS_可接取 	= 4 
}
