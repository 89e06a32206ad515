/// <summary>
/// Two purchase platform choices with explicit values 0 and 1.
/// </summary>
public enum enum_PurchasePlatform
{
	充值平台_apple = 0,
	充值平台_dalderix = 1 ,
}
