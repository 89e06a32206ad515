/// <summary>
/// Four mission categories numbered 1 to 4, so zero names no member.
/// </summary>
public enum enum_MissionType
{
	TYPE_日常任务 = 1 , 
	TYPE_一次性任务 = 2 , 
	TYPE_成就 = 3 , 
	TYPE_章节任务 = 4 , 
}
