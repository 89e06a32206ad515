/// <summary>
/// Online status codes where 500003 is listed before 500002, so declaration order differs from
/// value order.
/// </summary>
public enum enum_OnlineState
{
	好友离线 = 500003 , 
	好友在线 = 500002 , 	
}
