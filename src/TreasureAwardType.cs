/// <summary>
/// Award kinds in blocks starting at 1, 20 and 40; members without a value count upward, so 经验_500
/// is 27.
/// </summary>
public enum TreasureAwardType
{
	金币_2 = 1,
	金币_5,
	金币_10,
	金币_20,
	金币_30,
	金币_50 ,
	金币_100 ,
	金币_500 ,
	经验_2 = 20,
	经验_5,
	经验_10,
	经验_20,
	经验_30,
	经验_50 ,
	经验_100 ,
	经验_500 ,
	喇叭_1 = 40 , 
	复活卡_1 ,
	熊猫钥匙_1 ,
	金币加成5_包周卡 = 44 , 
	金币加成10_包周卡 , 
	经验加成5_包周卡 = 47 , 
	经验加成10_包周卡 , 
	无属性服装_1 ,
}
