/// <summary>
/// Sixteen star-level event kinds with explicit values 0 to 15, each sharing the 星级事件_ prefix.
/// </summary>
public enum enum_StarLevelEvents
{
	星级事件_叠加汉堡个数 =0 , 
	星级事件_连续吃汉堡 = 1 , 
	星级事件_叠加拾取金币个数 = 2 , 
	星级事件_连续吃金币 = 3 , 
	星级事件_发生碰撞总数 = 4 , 
	星级事件_连续撞击次数 = 5 , 
	星级事件_小精灵陷害总数 = 6 , 
	星级事件_拾取道具总数 = 7 , 
	星级事件_复活总数 = 8 , 
	星级事件_躲避老鼠蝙蝠总数 = 9 , 
	星级事件_拾取宝箱总数总数 = 10 , 
	星级事件_连续拾取宝箱次数 = 11 , 
	星级事件_成功推油漆桶 = 12 , 
	
	星级事件_获得红色汉堡 = 13 , 
	星级事件_交付汉堡次数 = 14 , 
	星级事件_总积分 = 15 , 
}
