/*
 * Message and state classes for rooms, missions, daily activity, the shop and purchases, owned
 * props and equipment, in-match control and events, registration, animal roles, and a stored
 * single-player level record. All are holders of public fields only; MSG_GameControl is the only
 * one with a constructor.
 */
using System.Collections.Generic;
public class MSG_GamePropInstantiateList
{
    public List<MSG_GamePropInstantiate> list;
}

public class MSG_OpResult
{
    public int ret;
}

public class MSG_RoomFriendInfoList
{
    public List<MSG_RoomFriendInfo> list;
}

public class GameTimeDiff
{
    public long t;
}

public class MSG_MissionList
{
    //当前任务的版本
    public int version;
    //任务列表
    public List<MSG_Mission> mList; 
}

public class AnimalDailyActive
{
    //是否领取
    public int isReward;
    //玩游戏的天数
    public int cDays;
    //每日奖励列表
    public List<MissionRewards> rList;
}

/// <summary>
/// One result can report several prop IDs in propId, alongside an int result code and the leftYb
/// and leftJb amounts.
/// </summary>
public class MGS_BuyPropResult
{
    public int result;
    public List<int> propId;
    public int leftYb;
    public int leftJb;
}

/// <summary>
/// bombTime and rebornTime start at 5 and 10 and keep those values unless assigned or overwritten
/// by received data; humScoreList starts null.
/// </summary>
public class GameConfig
{
    public int bombTime = 5;
    public int rebornTime = 10;
    public List<GameHumburgerScore> humScoreList;
}

public class GameHumburgerScore
{
    public int propId;
    public int score;
}

/// <summary>
/// equipList is a jagged array, so each inner array may have its own length; it is null until
/// assigned.
/// </summary>
public class MSG_ShoppingList
{
    public int shopVersion;
    public List<MSG_Commodity> list;
    public int[][] equipList;
}

public class MSG_ShoppingListEX
{
    public int shopVersion;
    public int left;
    public List<MSG_Commodity> list;
}
//我的道具
public class MSG_MyPropList
{
    public List<MyProp> list;
}

/// <summary>
/// overDate is kept as text rather than as a DateTime.
/// </summary>
public class MyProp
{
    public int animalId;
    public int propId;
    public int propNum;
    public string overDate;
    //剩余使用次数，只作用于供服务器计算使用
    public int lt;
    public long serialVersionUID = 1L;
}

//普通资源，只有id和num
public class MSGPropNum
{
    public int id;
    public int num;
}

public class MSG_MyEquipment
{
    public int animalId;
    public int[] equips; //三个位置分别为帽子，眼睛，右手。值表示道具ID
    public int planId; //方案Id
    public long serialVersionUID = 1L;
}

//<!-----------------------------以下为游戏逻辑相关------------------------------------------>
//房间内的好友信息
public class MSG_RoomFriendInfo
{
    public int id;  //动物ID
    public int fId;  //大厅用户ID
    public string fName; //大厅用户名称
    public string fAccount; //大厅用户帐号
    public int image; //动物ID 即 当前动物ID
    public int status; //0离线、1在线、2不明
    public int group; //0不分组，1组1
}

public class MGS_RankDataList
{
    public int t; //刷新时间（秒）
    public string ut; //唯一标识
    public List<RankView> list;
}
public class MSG_GameControl
{
    public int id;  //控制动物的ID
    public float x; //方向键（x, z）表示方向键的变化量
    public float z;
    public Base_Vector3 v3; //动物方向（x, y, z）（由欧拉角转换为Base_Vector3类型以便发送）
    public int op; //控制方式
    public long t; //换算后的自身时间（如：以ms为单位）
    public Base_Vector3 s3; //动物的位置
    public float ag; //加速角度
    /// <summary>
    /// Creating both vectors here means a new message has non-null v3 and s3, so a sender can fill
    /// them without a null check; every other field starts at zero.
    /// </summary>
    public MSG_GameControl() { v3 = new Base_Vector3(); s3 = new Base_Vector3(); }
}
public class MSG_CameraControl
{
    public int id;  //控制动物的ID
    public float ag; //相机加速角度
}
public class BombPower
{
    public int id;  //动物ID
    public float x; //动物X
    public float z; //动物Z
    public float f; //力度
}

public class MSG_FairyAttack
{
    public int id; //仙子攻击
    public int fid;
    public int tid;
    public float x;
    public float z;
}

public class MSG_FairyHit
{
    public int id; //仙子攻击被击中
    public int fid;
    public int tid;
    public float x; //攻击者的位置
    public float z;
    public float fx;//被击中者的位置
    public float fz;
}

public class MSG_PlayerPosion
{
    public float x;
    public float z;
}

public class MSG_GamePropInstantiate
{
    public int id;//物品ID
    public float x;//物品位置
    public float y;
    public float z;
    public int idx;//刷新点索引
}

//拿取道具后，通知服务器
public class MSG_GetProp
{
    public int id;//animalid
    public int propId;//道具ID
    public int idx;//刷新点索引
    public int ic;
}

public class TimeBuff
{
    public int bi; //buff id
    public float p; //剩余持续时间
}

public class AnimalChange
{
    public int jb;
    public int yb;
    public int exp;
    public int grade;
}

public class MSG_RegistInfo
{
    public string str_Account;
    public string str_Password;
    public string str_NickName;
    public string str_Email;
    public int gender;
    public int headID;
}

//动物信息
public class MSG_AnimalGameRole
{
    public int animalId; //动物Id
    public string account; //所有者帐号
    public string name; //动物名字
    public int h; //动物当前等级
    public float x; //动物现在位置
    public float y;
    public float z;
    public float angle; //动物现在的方向
    public float speed; //动物现在的速度
    public float size; //动物大小的等级
    public int score; //动物分数
    public int propId; //动物当前负重道具ID
    public List<int> hl; //动物积分变化时其前三高分排名
    public int deskStation;
    //记录动物最后更新时间（间隔判断是否掉线）
    public long timeModify;
    public int status; //动物状态
    public float weight; //动物重量
    public int[] equips; //三个位置分别为帽子，眼睛，右手。值表示道具ID
    /// <summary>
    /// tb starts null, like the other lists in this class, so readers must handle a missing buff
    /// list.
    /// </summary>
    public List<TimeBuff> tb;
}

//用来保存玩家单机关卡数据的类
public class cls_PlayerLevelInfo
{
    /// <summary>
    /// i_BestTime is a float despite its i_ prefix, so fractional times are kept.
    /// </summary>
    public int i_Level;
    public int i_Status;
    public int i_StarNum;
    public float i_BestTime;
}
