/// <summary>
/// Mission result codes with explicit consecutive values running from 800000 to 800004.
/// </summary>
public enum MissionResultException
{
	奖励领取成功 = 800000 ,
	任务不存在 = 800001 ,
	任务状态错误 = 800002 , 
	章节开启成功 = 800003 , 
	任务接取成功 = 800004 , 
}
