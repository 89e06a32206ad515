/// <summary>
/// Two login server platform choices, Normal as 0 and the other as 1.
/// </summary>
public enum enum_LoginServerPlatform
{
	服务器平台_Normal = 0 , 
	服务器平台_dalderix = 1 , 
}
