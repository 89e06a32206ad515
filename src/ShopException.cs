/// <summary>
/// Shop codes run 700000 to 700006, then jump to 700011 through 700013.
/// </summary>
public enum ShopException
{
	道具不存在 = 700000 , 
	道具数量不足 = 700001 ,
	宝币不够 = 700002 , 
	购买成功 = 700003 , 
	使用成功 = 700004 , 
	此物品不能被购买 = 700005 , 
	金币不够 = 700006 , 
	已经拥有这个BUFF = 700011 , 
	服务器异常 = 700012 , 
	该物品不能直接使用 = 700013 , 
}
