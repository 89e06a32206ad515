/*
 * Shared data definitions for a Unity game client. cls_SenceObjectInfo holds an object's name,
 * path, transform and lightmap data in Base_Vector fields and converts them to and from Unity
 * Vector3, Vector4 and Quaternion values. DataModule and DataSecondID hold string codes, and
 * PlatFormMsg pairs one code from each with a payload object. The remaining classes are mostly
 * plain public-field records shaped like the payloads other code reads and writes. Only
 * cls_SenceObjectInfo and PlatFormMsg have methods or constructors.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// me:cls_SenceObjectInfo as base class and base_Vector3,base_Vector4 data type.
/// </summary>
public class cls_SenceObjectInfo
{
	public string name;
	public string path;

	/// <summary>
	/// Transform data is kept in Base_Vector types rather than Unity structs. The Set methods
	/// overwrite components of these existing objects, and the get methods build fresh Unity values
	/// from them.
	/// </summary>
	public Base_Vector3 position;
	public Base_Vector3 scale;	
	public Base_Vector4 rotation;
	
	/// <summary>
	/// The lightmap index has no setter or getter pair; callers assign it directly, unlike the
	/// offset below.
	/// </summary>
	public int i_LightMapIndex;
	public Base_Vector4 vec4_LightmapOffset;
	
	
	/// <summary>
	/// Allocates all four vector fields up front so the Set methods have objects to write their
	/// components into.
	/// </summary>
	public cls_SenceObjectInfo()
	{
		position = new Base_Vector3();
		scale = new Base_Vector3();
		rotation = new Base_Vector4();
		vec4_LightmapOffset = new Base_Vector4();
	}

	public void SetPosition(Vector3 temp_Position)
	{
		position.x = temp_Position.x;
		position.y = temp_Position.y;
		position.z = temp_Position.z;
	}
	
	public void SetScale(Vector3 temp_Scale)
	{
		scale.x = temp_Scale.x;
		scale.y = temp_Scale.y;
		scale.z = temp_Scale.z;
	}

	/// <summary>
	/// Copies all four quaternion components unchanged, with no normalisation. An identity rotation
	/// (0,0,0,1) is stored as (0,0,0,1), and getRotation returns exactly that.
	/// </summary>
	public void SetRotation(Quaternion temp_Rotation)
	{
		rotation.x = temp_Rotation.x;
		rotation.y = temp_Rotation.y;
		rotation.z = temp_Rotation.z;
		rotation.w = temp_Rotation.w;
	}
	
	/// <summary>
	/// Copies every component, including w, so getLightmapOffset returns the same four floats that
	/// were passed in.
	/// </summary>
	public void SetLightmapOffset(Vector4 offset)
	{
		vec4_LightmapOffset.x = offset.x;
		vec4_LightmapOffset.y = offset.y;
		vec4_LightmapOffset.z = offset.z;
		vec4_LightmapOffset.w = offset.w;
	}
	
	/// <summary>
	/// Builds a new Vector3 on each call. Vector3 is a value type, so changing the returned value
	/// leaves the stored position untouched; write back through SetPosition instead.
	/// </summary>
	public Vector3 getPostion()
	{
		return new Vector3(position.x,position.y,position.z);
	}
	
	public Vector3 getScale()
	{
		return new Vector3(scale.x,scale.y,scale.z);
	}
	
	public Quaternion getRotation()
	{
		return new Quaternion(rotation.x,rotation.y,rotation.z,rotation.w);
	}
	
	public Vector4 getLightmapOffset()
	{
		return new Vector4(vec4_LightmapOffset.x,vec4_LightmapOffset.y,vec4_LightmapOffset.z,vec4_LightmapOffset.w);
	}
}

/// <summary>
/// Adds only a speed value; all transform and lightmap data and their conversions come from
/// cls_SenceObjectInfo.
/// </summary>
public class cls_CameraSliderObject : cls_SenceObjectInfo
{
	public float f_SliderSpeed;
}



public class ImageName
{
	public static string ImageName_HeadIcon = "Ui_Portraits_0";
}


public class FileData
{
	/// <summary>
	/// Each path starts with "/" so it can be appended to a directory string. Only the .ini entries
	/// carry a file extension.
	/// </summary>
	public static string FileData_游戏配置文档 = "/gameConfig";
    public static string FileData_商店文档 = "/prop";
    public static string FileData_任务文档 = "/mission";
    public static string FileData_游戏版本号 = "/gameVersion";
    public static string FileData_玩家关卡存档 = "/playerLevel.ini";
    public static string FileData_游戏设置存档 = "/GameSetting.ini";
    public static string FileData_游客文档 = "/Guest";
    public static string FileData_充值缓存信息 = "/PurchaseInfo.ini";
    public static string FileData_教学关卡进度信息 = "/TechingConfig.ini";
}

/// <summary>
/// Module codes are strings rather than ints, so comparisons against them are string comparisons.
/// In the shown values they run from "1" to "11" with no repeats.
/// </summary>
public class DataModule
{
	/// <summary>
    /// 商店消息通道
    /// </summary>
    public const string Data_商城模块 = "1";

    /// <summary>
    /// 任务消息通道
    /// </summary>
    public const string Data_任务模块 = "2";

    /// <summary>
    /// 好友消息通道
    /// </summary>
    public const string Data_好友模块 = "3";

    /// <summary>
    /// 个人资料模块
    /// </summary>
    public const string Data_个人资料模块 = "4";

    /// <summary>
    /// 世界聊天模块
    /// </summary>
    public const string Data_聊天模块 = "5";

    /// <summary>
    /// 登陆消息通道
    /// </summary>
    public const string Data_登录模块 = "6";

    /// <summary>
    /// 游戏大厅模块
    /// </summary>
    public const string Data_房间模块 = "7";

    /// <summary>
    /// 游戏房
    /// </summary>
    public const string Data_游戏逻辑模块 = "8";

    /// <summary>
    /// 心跳模块
    /// </summary>
    public const string Data_心跳模块 = "9";
	
	/// <summary>
    /// 单人副本模块
    /// </summary>
    public const string MODULE_单人副本模块 = "10";
	
	
	/// <summary>
    /// 排行榜模块
    /// </summary>
    public const string MODULE_排行榜模块 = "11";
}

/// <summary>
/// In the shown values, most action codes begin with the code of their module: shop 1xx with module
/// "1", mission 2xx, friend 3xx, player info 4xx, chat 5xx, login 6xx, room 7xx, game 8xx,
/// heartbeat 901, single level 10xx and rank 11xx. The numbering has gaps, for example 206 and 209
/// are not defined.
/// </summary>
public class DataSecondID
{
	public const string PLATFORM_MISSION_请求我的任务列表 = "201";

    public const string PLATFORM_MISSION_请求任务定义 = "202";

    public const string PLATFORM_MISSION_领取任务奖励 = "203";

    public const string PLATFORM_MISSION_完成任务 = "204";

    public const string PLATFORM_MISSION_完成任务提醒 = "205";

    public const string PLATFORM_MISSION_接取章节任务 = "207";

    public const string PLATFORM_MISSION_开启新章节 = "208";

    public const string PLATFORM_MISSION_任务气泡 = "210";

    public const string PLATFORM_PLAYERINFO_个人信息变化 = "401";

    public const string PLATFORM_PLAYERINFO_金币同步 = "403";

    public const string PLATFORM_PLAYERINFO_经验同步 = "404";

    public const string PLATFORM_PLAYERINFO_单机奖励 = "407";
    
	public const string PLATFORM_PLAYERINFO_提交反馈 = "417";

    public const string PLATFORM_PLAYERINFO_刷新宝币 = "418";

    public const string PLATFORM_世界聊天 = "501";

    public const string PLATFORM_私聊 = "502";

    public const string ROOM_请求加入房间 = "701";

    public const string ROOM_取消加入 = "702";

    public const string ROOM_请求退出房间 = "703";

    public const string ROOM_游戏开始 = "704";

    public const string ROOM_游戏结束 = "705";

    public const string ROOM_准备 = "706";

    public const string ROOM_请求游戏房内玩家信息 = "707";

    public const string ROOM_取消准备 = "708";
	
	/// <summary>
	/// 游戏开始倒计时后进入游戏场景
	/// </summary>
    public const string ROOM_倒计时进入游戏场景 = "709";

    public const string ROOM_请求房间列表 = "710";

    public const string ROOM_加入指定房间 = "711";

    public const string ROOM_房间信息变化 = "712";

    public const string ROOM_快速游戏 = "713";
	
	public const string ROOM_创建房间 = "714";
	
	public const string ROOM_座位切换 = "715";
	
	public const string ROOM_好友房间 = "717";
	
	public const string ROOM_游戏时间剩余 = "718";

	public const string GAME_移动 = "802";

    public const string GAME_使用道具 = "803";

    public const string GAME_所有玩家坐标及个人信息 = "804";

    public const string GAME_上传角色坐标 = "805";

    public const string GAME_获得道具 = "806";

    public const string GAME_一轮结束算分 = "807";

    public const string GAME_道具刷新 = "808";

    public const string GAME_时间同步 = "809";

    public const string GAME_场景中出现新玩家 = "810";

    public const string GAME_汉堡数量变化 = "811";

    public const string GAME_拾取道具 = "812";
	
	public const string GAME_镜头控制 = "813";

    public const string GAME_死亡 = "814";

    public const string GAME_即时得分 = "815";

    public const string GAME_小精灵攻击 = "818";

    public const string GAME_小精灵命中 = "819";

    public const string GAME_抢汉堡命中 = "820";

    public const string GAME_抢汉堡攻击 = "821";

    public const string GAME_红色汉堡掉落 = "822";

    public const string GAME_红色汉堡分配 = "823";

    public const string GAME_汉堡送达NPC = "825";

    public const string GAME_偷汉堡模式死亡 = "826";

    public const string GAME_足球同步 = "827";

    public const string GAME_足球进网 = "828";

    public const string GAME_熊猫进网 = "829";

    public const string GAME_足球失去主控者 = "830";

    public const string GAME_电击命中 = "831";

    public const string GAME_角色受力 = "832";

    public const string GAME_放水泡 = "833";

    public const string GAME_中水泡 = "834";

    public const string GAME_复活 = "835";

    public const string GAME_快速复活 = "836";
	
	public const string GAME_传送 = "837";

    /// <summary>
    /// These two codes share the strings "1" and "2" with the first two module codes, so a bare
    /// string does not say which table it came from; the surrounding comparison decides.
    /// </summary>
    public const string SecondID_ConnectResult = "1";

    public const string SecondID_Disconnect = "2";
	
    public const string PLATFORM_HEARTBEAT_心跳 = "901";
	
	
    public const string PLATFORM_LOGIN_登录回包 = "601";

    public const string PLATFORM_LOGIN_时间同步 = "602";

    public const string PLATFORM_LOGIN_帐号从其它地方登录 = "603";

    public const string PLATFORM_LOGIN_随机验证码 = "604";

    public const string PLATFORM_LOGIN_签名验证 = "605";

    public const string PLATFORM_LOGIN_快速注册 = "606";

    public const string PLATFORM_SHOP_请求商城物品列表 = "101";

    public const string PLATFORM_SHOP_购买物品 = "102";

    public const string PLATFORM_SHOP_请求我的物品列表 = "103";

    public const string PLATFORM_SHOP_请求我的装备 = "104";

    public const string PLATFORM_SHOP_更新我身上的装备 = "105";

    public const string PLATFORM_SHOP_使用道具 = "106";

    public const string PLATFORM_SHOP_使用喇叭 = "107";

    public const string PLATFORM_SHOP_获取单个道具数量 = "108";
	
	public const string PLATFORM_SHOP_切换装备方案 = "109";
	
	public const string PLATFORM_SHOP_一键购买    = "110";//第三方SDK集成需要
	
	public const string PLATFORM_SHOP_购买随机码    = "111";//第三方SDK集成需要
	
	public const string PLATFORM_SHOP_苹果商店付款成功    = "112";//第三方SDK集成需要
	
	public const string PLATFORM_FRIEND_请求好友列表 = "301";

    public const string PLATFORM_FRIEND_添加好友 = "302";

    public const string PLATFORM_FRIEND_删除好友 = "303";

    public const string PLATFORM_FRIEND_推荐好友 = "305";

    public const string PLATFORM_FRIEND_好友所在房间 = "306";
	
	public const string PLATFORM_FRIEND_搜索好友 = "307";

    public const string PLATFORM_PLAYERINFO_每日奖励 = "405";

    public const string PLATFORM_PLAYERINFO_领取每日奖励 = "406";

    public const string PLATFORM_PLAYERINFO_更新头像 = "410";

    public const string PLATFORM_PLAYERINFO_更新密码 = "411";

    public const string PLATFORM_PLAYERINFO_更新昵称 = "412";

    public const string PLATFORM_PLAYERINFO_更新邮箱 = "413";

    public const string PLATFORM_PLAYERINFO_游戏中注册 = "414";

    public const string PLATFORM_PLAYERINFO_找回密码 = "415";

    public const string PLATFORM_PLAYERINFO_切换帐号 = "416";
	
	/// <summary>
	/// 单人副本消息
	/// </summary>
    public const string SINGLE_LEVEL_关卡完成 = "1001";
	
	public const string SINGLE_LEVEL_获得宝箱 = "1002";
	
	public const string SINGLE_LEVEL_请求进入宝箱副本 = "1003";
	
	public const string SINGLE_LEVEL_请求进入单人副本 = "1004";
	
	/// <summary>
	/// "1010" sits between 1004 and 1005, so the order of declarations here is not numeric order.
	/// </summary>
	public const string SINGLE_LEVEL_请求进入单人副本失败 = "1010";
	
	public const string SINGLE_LEVEL_开启宝箱 = "1005";
	
	public const string SINGLE_LEVEL_解锁关卡 = "1006";
	
	public const string SINGLE_LEVEL_请求关卡解锁状态 = "1007";
	
	public const string SINGLE_LEVEL_解锁关卡失败 = "1008";
	
	public const string SINGLE_LEVEL_开启宝箱失败 = "1009";
	
	/// <summary>
	/// 排行榜消息
	/// </summary>
	public const string RANK_请求排行数据 = "1101";
	
	/// <summary>
	/// This code uses the 10xx single-level numbering even though it sits next to the rank
	/// constant.
	/// </summary>
	public const string SINGLE_LEVEL_请求排行榜数据 = "1012";
}
public class PageFlag
{
	/// <summary>
	/// Every entry is a distinct power of two from 2 to 64, so flags can be combined with OR and
	/// tested with AND. For example, 2 | 8 = 10, and 10 &amp; 8 is nonzero while 10 &amp; 4 is
	/// zero. The value 1 is not among them.
	/// </summary>
	public static int[] pageFlag = new int[] {2,4,8,16,32,64};
}
public class PropShowState
{
	public static int PROPERTY_商城不可见 = 1;
}

/// <summary>
/// Forms a tree: each node carries three strings, and l maps string keys to child nodes of the same
/// type.
/// </summary>
public class GUILanguage{
	public string t1;
	public string t2;
	public string t3;
	
	public Dictionary<string ,GUILanguage> l;
}
/// <summary>
/// Forms a tree like GUILanguage: each node holds two Base_Vector2 values, and ht_c maps string
/// keys to child nodes.
/// </summary>
public class GUIPramater{
	public Base_Vector2 v2_p;
	public Base_Vector2 v2_s;
	
	public Dictionary<string ,GUIPramater> ht_c;
}
public class Language_GUIPramater{
	/// <summary>
	/// Holds one GUIPramater tree per Language key.
	/// </summary>
	public Dictionary<Language ,GUIPramater> dic_l_Pram;
}
/// <summary>
/// System.Serializable lets Unity serialize this class when it is used as a field of a serialized
/// object, such as a component shown in the inspector.
/// </summary>
[System.Serializable ]
public class Cls_StarLevelInfo {
	public enum_StarLevelEvents starLevelEvents;
	public enum_StarName starLevelName;
	public enum_StarLevelType starLevelType;
	public float f_deltaCountTime;
	public int i_baseValue;
	
	public int i_deltaValue;
	public int i_baseScore;
	public int i_deltaScore;
	
	public string str_ChallengeInfo;
}

public class Cls_ChallengeInfoByMode{
	public int i_index;
	/// <summary>
	/// Challenge states are keyed by string, so one mode index can hold several independent
	/// challenge entries.
	/// </summary>
	public Dictionary<string ,Cls_ChallengeState> challegeState;
}
public class Cls_ChallengeState{
	public string str_Event;
	
	/// <summary>
	/// The target fields and the i_CountNum counter are separate plain ints; nothing here ties them
	/// together or limits their ranges.
	/// </summary>
	public int targetType;
	public int targetLevel;
	public int targetCount;
	public int i_CountNum;
}
public class MSG_ExchangeStation {
	public string account;
	public int from;
	public int to;
}

public class RankType{
	/// <summary>
	/// Labels are looked up by array position, so the order of the eight entries (indexes 0 to 7)
	/// is what callers depend on, and several entries repeat the same text.
	/// </summary>
	public static string[] strRank = new string[]{"熊猫币消费量 ","游戏币持有量","多人游戏参与次数","副本所得积分","副本剩本时间"," 副本所得积分","副本剩余时间","副本所得积分"};
}
public class MSG_RebornResult {
	public int ret;
}	



/// <summary>
/// Values are asset names and do not always match the field name: Background_Login holds
/// "Background_Loading", and the Background_System_ fields hold names without the Background_
/// prefix.
/// </summary>
public class MUSIC_BG
{
	public static string Background_Login = "Background_Loading";
    public static string Background_Game_Happy_01 = "Background_Game_Happy_01";
    public static string Background_Game_Happy_02 = "Background_Game_Happy_02";
    public static string Background_Game_Happy_03 = "Background_Game_Happy_03";
    public static string Background_Hall_Happy_01 = "Background_Hall_Happy_01";
    public static string Background_Over_Happy_01 = "Background_Over_Happy_01";
    public static string Background_Over_Happy_02 = "Background_Over_Happy_02";
    public static string Background_Over_Happy_03 = "Background_Over_Happy_03";
    public static string Background_Shop_Quiet = "Background_Shop_Quiet";
    public static string Background_System_Game_Win = "System_Game_Win";
    public static string Background_System_Game_Lose = "System_Game_Lose";
    public static string Background_System_Game_Over  = "System_Game_Over";
    public static string Background_System_Mission_Failed  = "System_Mission_Failed";
    public static string Background_System_Mission_Reward  = "System_Mission_Reward";
    public static string Background_System_Mission_Success  = "System_Mission_Success";
    public static string Background_System_Normal_Target  = "System_Normal_Target";
}
public class PlatFormMsg
{
	public string module;
	public string action;
	public object obj;
	
	/// <summary>
	/// Stores the three arguments as given. Because obj is typed object, a receiver must cast it to
	/// the payload class that matches the module and action pair.
	/// </summary>
	public PlatFormMsg(string module,string action,object obj)
	{
		this.action=action;
		this.module=module;
		this.obj=obj;
	}
}
/// <summary>
///短信SDK自动注册账户
/// </summary>
public class AutoRegister{
	public string ac;
	public string pwd;
}
//动物权值改变返回消息
public class MSG_AnimalInfoChange
{
	//权值改变类型
	public int r;
	//动物对象
	public Animal a;
}

public class RandomKey
{
	/// <summary>
	/// This key is static and shared by all instances, while rKey and p are set on each instance.
	/// </summary>
	public static string SECRECT_KEY = "SECRET_KEY_PLACEHOLDER";
	
	public string rKey;
	public int p;
}

public class AnimalDie
{
	public int id;
}

public class MSG_AnimalReady
{
	//玩家账号
	public string account;
}

public class MSG_EnterGameScence
{
	public float timeLeft;
}

public class MSG_RobFood
{
	/// <summary>
	/// Three separate int ids travel together in one record; this class only holds them.
	/// </summary>
	public int sid;
	public int did;
	public int hid;
}

public class MSG_HumbugerDrop
{
	/// <summary>
	/// Two ints travel as one drop record; any meaning beyond storage comes from the code that
	/// fills them.
	/// </summary>
	public int i;
	public int n;
}

public class MSG_GetRedHambuger
{
	public int id;
}

/// <summary>
/// Alongside the result code, this record carries the full Animal and a SingleLevelLockStatus, so a
/// single record delivers both the player profile and the level lock state.
/// </summary>
public class MSG_LoginResult
{
	public int result;
	
	public Animal animal;
	public SingleLevelLockStatus slls;
}

public class MSG_ConnectInfo
{
	public bool is_ConnectSuccess;
}

public class MSG_UsePropResult
{
	public int result;
	
	public int propId;
	
	public int left;
	
	/// <summary>
	/// Holds the TimeBuff list that comes back with a prop-use result; Animal.buff uses the same
	/// element type.
	/// </summary>
	public List<TimeBuff> tb ;
}

public class MSG_Chat
{
	public string msg;
	public string srcName;
	public string destName;
	/// <summary>
	/// The flag int sits beside separate source and destination names; the ac and head fields add
	/// an account string and a head value to each chat record.
	/// </summary>
	public int flag;
	//动物的ID
	public int id;
	
	public string ac;
	
	public int head;
}

public class MSG_RoomInfo
{
	//房间名字
	public string name;
	//状态 //1正常可进入,2等待开始,3满了,4游戏中
	public int status;
	//当前人数
	public int currNum;
	
	//房间座位数
	public int tlp;
	
	public int mode;
	
	/// <summary>
	/// The level value lv is a string here and in MSG_AnimalDeskRoleArrayList, not an int.
	/// </summary>
	public string lv;
}

/// <summary>
/// 创建游戏房 返回结构体
/// </summary>
public class MSG_AnimalDeskRole {
	//角色ID
	public int animalId;
	//玩家账号
	public string account;
	//房间名
	public string deskName;
	//玩家状态
	public int status;
	//动物
	public Animal animal;
	//玩家座位
	public int deskStation;
	//result 1:成功发送;2 场上没有可用的座位
	public int result;
}

//跟随好友消息
public class FollowFriend
{
	public string deskId;
}

/// <summary>
/// 游戏结算时返回的结果
/// </summary>
public class MSG_GameFinalScore
{
	//角色id
	public int id;
	//分数
	public int score;
	//角色昵称
	public string name;
	//角色获取的经验值
	public int exp;
	//金币
	public int jb;
}

/// <summary>
/// 游戏结算返回消息
/// </summary>
public class MSG_GameFinalScoreArrayList {
	//玩家结算信息
	public List<MSG_GameFinalScore> list;
}

/// <summary>
/// 游戏结算 二级结构
/// </summary>
public class MSG_GameFinalScoreLevelTwo
{
	/// <summary>
	/// 抢了红色汉堡的人的ID ，抢夺模式下的胜者
	/// </summary>
	public int redId;
	
	/// <summary>
	/// fExp and FJb sit beside the basic exp and jb values, so a result carries two pairs of
	/// experience and coin figures.
	/// </summary>
	public int fExp;
	public int FJb;
	//用户获取的基本经验值
	public int exp;
	//用户获取的基本金币
	public int jb;
}

/// <summary>
/// 组队游戏的结算算法
/// </summary>
public class TeamModeGameFinalScore
{
	//结算得分
	public List<MSG_GameFinalScore> gfs;
	
	//胜利队伍
	public int wt;
}

public class ScoreEvent
{
	///播放表现类型，0,分数表现,1 得分表现，2扣分表现,3角色狂放减速表现，4角色狂放加速表现
	public int t ;

	/// <summary>
	/// 播放文字
	/// </summary>
	public int n ;

	/// <summary>
	/// 红色汉堡数量
	/// </summary>
	public int rs ;

	/// <summary>
	/// 普通汉堡数量
	/// </summary>
	public int bs ;

	/// <summary>
	/// 玩家ID
	/// </summary>
	public int id;
}

/// <summary>
/// 离开游戏房间的返回消息
/// </summary>
public class MSG_AnimalLeftRoom
{
	//房间ID
	public int id;
	//玩家账号
	public string account;
}

/// <summary>
/// 返回房间列表信息
/// </summary>
public class MSG_RoomInfoList
{
	/// <summary>
	/// Wraps the room list in an object, so the list is reached through the list field rather than
	/// as a bare collection.
	/// </summary>
	public List<MSG_RoomInfo> list;
}

/// <summary>
/// 返回房间内所有玩家 信息，暂时只用来设置状态
/// </summary>
public class MSG_AnimalDeskRoleArrayList {
	public List<MSG_AnimalDeskRole> list;
	
	public string lv;
	
	public string desk;
	
	/// <summary>
	/// Carries the room's seat count tlp with the player list, the same field name used in
	/// MSG_RoomInfo.
	/// </summary>
	public int tlp;
}

public class MSG_AnimalGameRoleList
{
	/// <summary>
	/// Bundles everything needed to populate a game scene in one record: player roles, prop
	/// instances, instant scores and timing values.
	/// </summary>
	public List<MSG_AnimalGameRole> list;
	
	public List<MSG_GamePropInstantiate> pa;
	
	public List<GameInstantScore> gi;
	
	/// <summary>
	/// t is a long while timeLeft is an int, so the two time values use different types and should
	/// not be mixed without conversion.
	/// </summary>
	public long t;
	
	public int timeLeft;
	
	public int mode;
}

public class RankView{
	public int id;
	public string name;
	public string ac;
	public int h;
	
	//值
	public int value;
	
	//朋友关系
	public int f;
}

/// <summary>
/// 玩家对象
/// </summary>
public class Animal{
	
	//角色ID
	public int animalId;
	//角色账户
	public string account;
	//角色密码
	public string password;
	//角色昵称
	public string userName;
	//头像ID
	public int headImageId;
	//角色经验值
	public int exp;
	//角色金币
	public int jb;
	//角色邮件
	public string mail;
	//角色性别0女1男
	public int sex;
	//角色充值后获得熊猫币
	public int yb;
	//角色等级
	public int grade;
	
	/// <summary>
	/// Equipment appears three ways: a raw int array, a list of MSG_MyEquipment records, and
	/// currEPId as a separate current id.
	/// </summary>
	public int[] equips;
	
	public List<MSG_MyEquipment> elist;

	public int currEPId;
	
	//TimerBuff
	public List<TimeBuff> buff;
}

public class GameBuff
{
	/// <summary>
	/// Pairs two ints in one record; GameBuff holds no timing, unlike TimeBuff.
	/// </summary>
	public int aid;
	public int pid;
}


/// <summary>
/// 任务奖励
/// </summary>
public class MissionRewards{
	public int exp;
	public int jb;
	public int yb;
	/// <summary>
	/// Rewards mix three numeric amounts with a list of MissionPropAward entries and a separate mg
	/// value.
	/// </summary>
	public List<MissionPropAward > missionPropAward;
	public int mg;
}

/// <summary>
///  任务列表
/// </summary>
public class MissionList{
	/// <summary>
	/// Wraps Mission records in a list field; each Mission below holds only an id and a state int.
	/// </summary>
	public List<Mission > list;
}
public class Mission{
	public int mId;
	public int s;
}

/// <summary>
/// 点击任务返回协议
/// </summary>
public class MissionFinish{
	public int mId;
	/// <summary>
	/// Pairs the mission id with a return code so a result can be matched back to its mission.
	/// </summary>
	public int ret;
}
