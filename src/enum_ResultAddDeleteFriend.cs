	
/// <summary>
/// Friend add and delete results from 500000 to 500008, skipping 500002 and 500003, which
/// enum_OnlineState uses.
/// </summary>
public enum enum_ResultAddDeleteFriend
{
	好友添加成功 = 500000 , 
	
	该好友已存在  = 500001 , 
	
	好友删除成功 = 500004 , 
	
	不能加自己 = 500005 , 
	帐号不存在 = 500006 , 
	好友数已达上限 = 500007 , 
	添加黑名单成功 = 500008 , 
}
