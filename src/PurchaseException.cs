/// <summary>
/// Purchase codes 700007 to 700010, values that fall between those ShopException uses.
/// </summary>
public enum PurchaseException
{
	订单为空 = 700007 , 
	已完成的订单 = 700008 , 
	校验码错误 = 700009 , 
	成功处理订单 = 700010 , 
}
