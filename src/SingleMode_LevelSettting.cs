using UnityEngine;

//用于储存一部分相类似的数据结构关卡游戏前期的设计框架
//场景中地面的颜色，光扩散的颜色

//场景中预设动画开始动画，结束动画
//游戏的背景音乐和环境音效
//分数达到的排名设置


#region 以下是关卡属性设置部分，用于服务器与客户端之间的通信

public class SingleMode_GameSetting
{
    /// <summary>
    /// Per-star thresholds plus positions; the array length sets how many stars exist.
    /// </summary>
    public Base_Vector3[] vec3_ScoreAboves; //每一个星星对应的score设置以及场景中的超级玩家坐标
    public int[]  i_LevelFoodNum;       //场景中每一种食物分别的数量。
    public float[] f_TotalTimes;        //时间限制
    /// <summary>
    /// Example: with factor 10, points are added once for each elapsed period while the level runs.
    /// </summary>
    public int i_TimeIntegralFactor = 10; //时间积分比例设置，就是达到每一次时间规定的秒数就给一次积分（关卡开始后，每过多少秒给多少积分）
    public int i_StarExpFactor = 10;    //星星的经验加成
    public int i_StarGoldFactor = 10;   //星星的金币加成
}

public class SingleMode_FoodToSpeedSetting//食物对应的加速度设置
{
    public float[] f_Speed; //每一次获得回应的速度  
    public int[] i_Part; //获得的部分 
}

public class SingleMode_PropsSetting //每个场景中的道具数量设置随机设置
{
    //随机道具设置
    public int i_MaxPropNum; //场景中最大随机道具数量

    public float f_PropExsitTime; //随机道具的存在时限
    public float f_RandomMissingTime; //随机道具消失的时限

    public Base_Vector3[] vec3_Postions; //随机道具的高度
    public int[] i_PropsID; //随机道具的种类
    /// <summary>
    /// Parallel to i_PropsID; entry n of each describes the same prop.
    /// </summary>
    public int[] i_Probabilitys; //each props' Probability to AppearAnimal
}
#endregion
