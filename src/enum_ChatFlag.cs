/// <summary>
/// Chat message categories numbered consecutively from 600000 to 600005, six in all.
/// </summary>
public enum enum_ChatFlag
{
	世界公聊 = 600000 , 
	房间公聊 = 600001 , 
	私聊 = 600002 , 
	系统消息 = 600003 , 
	喇叭消息 = 600004 , 
	游戏提示消息 = 600005 , 
}
