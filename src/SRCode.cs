/// <summary>
/// Single-player level replies (module 10: 1008, 1009, 1010) in the 900000 range.
/// </summary>
public enum SRCode
{
	宝箱个数不足 = 900000 , 
	金币不足 = 900001 , 
	必须先解锁上一个关卡 = 900002 , 
	副本未解锁 = 900003 , 
}
