using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 游戏星级评定枚举集合
/// </summary>
public enum enum_StarLevelEvents
{
	None = 0,
	/// <summary>
	/// 连续吃金币
	/// </summary>
    星级事件_连续吃金币			=1	,
	/// <summary>
	///  叠汉堡个数
	/// </summary>
	星级事件_叠加汉堡个数		=2	,			
	/// <summary>
	///  拾取金币个数
	/// </summary>
	星级事件_叠加拾取金币个数	=3	,			
	/// <summary>
	///  连续吃汉堡
	/// </summary>
	星级事件_连续吃汉堡		    =4	,
	/// <summary>
	///  推油漆桶成功
	/// </summary>
	星级事件_成功推油漆桶		=5	,			
	/// <summary>
	///  拾取道具总数
	/// </summary>
	星级事件_拾取道具总数		=6	,	
	/// <summary>
	///  发生碰撞总数
	/// </summary>
	星级事件_发生碰撞总数		=7	,
	/// <summary>
	///  世界地图上录制的总分
	/// </summary>		
	星级事件_总积分			    =8	,
	/// <summary>
	///  小精灵陷害总数
	/// </summary>
	星级事件_小精灵陷害总数	    =9	,
	/// <summary>
	///  复活总数
	/// </summary>
	星级事件_复活总数			=10	,
	/// <summary>
	///  连续拾取宝箱次数
	/// </summary>
	星级事件_连续拾取宝箱次数	=11	,
	/// <summary>
	///  连续撞击次数
	/// </summary>
	星级事件_连续撞击次数		=12	,
	/// <summary>
	///  躲避老鼠蝙蝠总数
	/// </summary>
	星级事件_躲避老鼠蝙蝠总数	=13	,
	/// <summary>
	///  拾取宝箱总数
	/// </summary>
	星级事件_拾取宝箱总数总数     =14	,			
	/// <summary>
	///  交付汉堡次数
	/// </summary>
	星级事件_交付汉堡次数		=15	,
}


/// <summary>
/// 评定星级过关星名称
/// </summary>
public enum enum_StarName
{
	空 = 0,
	疯狂积分,
	野蛮冲撞,
	极速残影,
	币王,
	汉堡王,
	开宝箱达人,
	油漆推推王,
	点鼠达人,
	蝙蝠免疫
}
/// <summary>
/// 评价星级事件类型
/// </summary>
public enum enum_StarLevelType
{
	星级评定类型_累计总数	 = 1,
	星级评定类型_连续事件	= 2,
	星级评定类型_单次事件	= 3,
}
/// <summary>
/// 游戏星级评定类型
/// </summary>
public class Cls_StarLevelInfo
{
	/// <summary>
	/// 事件
	/// </summary>
	public enum_StarLevelEvents starLevelEvents = enum_StarLevelEvents.None;
	/// <summary>
	/// 达成要求
	/// </summary>

	public int i_baseValue = 0;
	/// <summary>
	/// 第二个区间的值
	/// </summary>
	public int i_deltaValue = 0;
	/// <summary>
	/// 获取积分
	/// </summary>
	public int i_baseScore = 0;
	/// <summary>
	/// 每间隔获得分数
	/// </summary>
	public int i_deltaScore = 0;

	/// <summary>
	/// 达成时间间隔
	/// </summary>
	public float f_deltaCountTime = 0f;


	/// <summary>
	/// 过关星名称
	/// </summary>
	public enum_StarName starLevelName;

	/// <summary>
	/// 星级评定类型
	/// </summary>
	public enum_StarLevelType starLevelType;
}

/// <summary>
/// 游戏中的挑战信息
/// </summary>
public class Cls_ChallengeInfo
{
	/// <summary>
	/// 挑战目标
	/// </summary>
	public enum_StarLevelEvents starChallenge;
	/// <summary>
	/// 每格目标点数
	/// </summary>
	public int i_point;
	/// <summary>
	/// 挑战目标数
	/// </summary>
	public int i_count;
	
}


/// <summary>
/// 存储挑战相关的数据
/// </summary>
public class Cls_ChallengeState
{
	/// <summary>
	/// 记录挑战目标
	/// </summary>
	public string str_Event;

	/// <summary>
	/// 挑战目标难度
	/// </summary>
	public int targetLevel = 0 ;

	/// <summary>
	/// 挑战标准
	/// </summary>
	public int targetCount  = 0;

	/// <summary>
	/// 挑战类型
	/// </summary>
	public int targetType = 0 ;

	/// <summary>
	/// 当前完成数
	/// </summary>
	public int i_CountNum = 0;
}

/// <summary>
/// 挑战目标，根据游戏模式分类
/// </summary>
public class Cls_ChallengeInfoByMode
{
	/// <summary>
	/// Start of the three-challenge window in the game's event list; advanced by three after each
	/// session.
	/// </summary>
	public int i_index = 0;
	/// <summary>
	/// Keyed by the event name string; holds every challenge of the game, not only the three active
	/// ones.
	/// </summary>
	public Dictionary<string,Cls_ChallengeState> challegeState;
}
