/*
 * Plain data classes for shop commodities with their prices and granted props, missions and prop
 * awards, in-match sync messages, and single-player level results, unlock state and rankings.
 * Apart from cls_Base64, whose static helpers wrap Convert's Base64 routines and hand back their
 * input unchanged when conversion fails, the classes hold only public fields and have no methods.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Unlike the other classes here, this one is marked Serializable, so .NET serializers that require
/// that attribute will accept it.
/// </summary>
[Serializable]
public class MSG_Commodity
{
    //道具ID
    public int propId;
    //金币价格
    public int jb;
    //仙钻价格
    public int yb;
    //银币价格
    public int yinbi;
    //铜币价格
    public int tongbi;
    //大厅人民币价格
    public float rmb;
    //属性时，此字段有值
    public int property;
    //分类id
    public int category;
    //坐标
    public Base_Vector3 vector3;
    //道具的名字
    public string propName;
    //动物属性相关的实体
    public PropExpress propExpress;
    public string describ;
    //模型资源名
    public string model;
    //图片名
    public string pic;
    //道具显示大窗口(默认)，还是弹出(为1是)的小窗
    public int showType;
    //使用改道具所需等级
    public int useGrade;
    //道具的购买类型：1，2，4，8，16
    public int pageType;
}


/// <summary>
/// Contents of a commodity: an expiry, the plain props it grants with their counts, and a list of
/// AnimalProperty int/float pairs.
/// </summary>
public class PropExpress
{
    //限时，0表示永久
    public int expire;
    public List<PropInfo> propInfo;
    public List<AnimalProperty> ap;
    public long serialVersionUID = 1L;
}

//包含次数的普通道具，主要是道具id和使用次数
public class PropInfo
{
    public int propId;
    public int propNum;
    public long serialVersionUID = 1L;
}

public class AnimalProperty
{
    public int k;
    public float v;
    public long serialVersionUID = 1L;
}

public class Property
{
    public static int Property_是否能装备 = 2;
}

public class MSG_Transfer
{
    public int id;
    public float x;
    public float y;
    public float z;
}

public class GameInstantScore
{
    public int id;
    public int score;
    public List<int> hl;
}

public class GameInstantScoreList
{
    public List<GameInstantScore> list;
}

public class FootballSync
{
    public int id;
    public float x;
    public float z;
    public float fx;
    public float fz;
    public int pid;
}

public class BallScoreEvent
{
    public int rs;
    public int bs;
    public int id;
    public int a;
    public int s;
    public int did;
}

public class BallReset
{
    public int id;
}

public class PutWaterBubble
{
    public int wid;
    public float x;
    public float z;
}

public class HitWaterBubble
{
    public int uId;
    public int wId;
}

public sealed class cls_Base64
{
    /// <summary>
    /// Turns source into bytes with the given encoding, then into Base64; for example "abc" in
    /// UTF-8 becomes "YWJj". If the Base64 step throws, the raw source is returned, so the result
    /// alone does not show whether encoding happened. GetBytes runs outside the try, so its
    /// exceptions, such as for a null source, reach the caller.
    /// </summary>
    public static string EncodeBase64(Encoding encode, string source)
    {
        byte[] bytes = encode.GetBytes(source);
        string encoded;
        try
        {
            encoded = Convert.ToBase64String(bytes);
        }
        catch
        {
            encoded = source;
        }
        return encoded;
    }

    /// <summary>
    /// UTF-8 shortcut for the overload above.
    /// </summary>
    public static string EncodeBase64(string source)
    {
        return EncodeBase64(Encoding.UTF8, source);
    }

    /// <summary>
    /// Reverses EncodeBase64, so "YWJj" read as UTF-8 gives "abc". Any failure, such as text that
    /// is not valid Base64 like "abc" with a length that is not a multiple of four, returns the
    /// input unchanged instead of throwing, so plain text passes through as is.
    /// </summary>
    public static string DecodeBase64(Encoding encode, string result)
    {
        string decoded = string.Empty;
        try
        {
            byte[] bytes = Convert.FromBase64String(result);
            decoded = encode.GetString(bytes);
        }
        catch
        {
            decoded = result;
        }
        return decoded;
    }

    public static string DecodeBase64(string result)
    {
        return DecodeBase64(Encoding.UTF8, result);
    }
}

public class MSG_Mission
{
    public int missionId;
    public int type;
    public MissionRewards missionRewards;
    public int frontId;
    public int chapterId;
    public string missionDescrib;
    public int pic;
    public int link;
}

public class MissionPropAward
{
    public int propId;
    public int propNum;
}

/// <summary>
/// Holds a status array plus one bool per named step, all false on a new instance until something
/// sets them.
/// </summary>
public class TechingLevelConfiguration
{
    public int[] status;
    public bool b_AskToInControlGuide;
    public bool b_AskForRotationGuide;
    public bool b_AskToInGraveControlGuide;
    public bool b_ForceToClickCollectCoin;
    public bool b_CollectCoinFristIn;
    public bool b_CollectCoinSecondIn;
    public bool b_BackToHallFrist;
    public bool b_BeginGameModeUISecond;
    public bool b_ClickMultiMode;
    public bool b_ClickDieDieLe;
    public bool b_DieDieLeFristIn;
    public bool b_DieDieLeFristDone;
    public bool b_DieDieLeShowGetReward;
    public bool b_ShopBuyItemDone;
    public bool b_ShowDaTingDone;
}

public class SingleLevelFinish
{
    public int exp;//玩家本关卡的经验值
    public int jb;//玩家本关卡的金币
    public int expExt;//程度经验加成
    public int jbExt;//程度声望加成
    public int s;//距离
    public int t;//时间
    public int bs;//最佳积分
    public SingleLevelBestScore slls;
}

public class SingleLevelBestScore
{
    public int bs;
    public int bt;
}

//表明关卡的状态用于客户端关卡的解锁加载
public class SingleLevelStatus
{
    public int lv;//根据这个数进行相关的开放和关闭
    public int left;//剩下的关卡数和全部关卡数；
}

//这个类表明动物的解锁状态，和解锁触发
public class SingleLevelLockStatus
{
    //普通动物
    public int sS;
    //珍稀动物
    public int mS;
}

//这个是动物的宝箱相关
public class AnimalTreasureBox
{
    public int norN;
    public int uncN;
    public int legN;
}

//这个类是服务器传递关卡排行数据后客户端接收数据的数据结构类
public class SingleLevelRankData
{
    public int stepLen;
    public int r;
    public int lv;
    public int[] data;
}
