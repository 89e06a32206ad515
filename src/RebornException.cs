/// <summary>
/// A single code, 700002, with the same name and value as in ShopException.
/// </summary>
public enum RebornException
{
	宝币不够 = 700002 , 
	
}
