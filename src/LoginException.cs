/// <summary>
/// Login and account result codes in the 100000 range; 100004 is not used in this list.
/// </summary>
public enum LoginException
{
	登陆成功 = 100000 , 
	登陆失败 = 100001 , 
	帐号已存在 = 100002,
	注册成功 = 100003 , 
	邮件发送成功 = 100005 , 
	邮件发送失败 = 100006 , 
	修改成功 = 100007 , 
	原始密码不对 = 100008,
	昵称已存在 = 100009,
	字符长度过长 = 100010,
	密码不能为空 = 100011,
	密码过于简单 = 100012,
	帐号请使用英文字母和数字 = 100013,
}
