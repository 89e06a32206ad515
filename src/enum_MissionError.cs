/// <summary>
/// Mission replies (2/203, 2/207, 2/208) in the 800000 range, the same codes as
/// MissionResultException; 任务完成_未达成 is its 任务状态错误.
/// </summary>
public enum enum_MissionError
{
	任务完成成功 = (int)MissionResultException.奖励领取成功 , 
	任务完成_未达成 = (int)MissionResultException.任务状态错误 , 
	开启章节成功 = (int)MissionResultException.章节开启成功 , 
	接任务成功 = (int)MissionResultException.任务接取成功 , 
	成就完成成功 = 800005 , 
}
