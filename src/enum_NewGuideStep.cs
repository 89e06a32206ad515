/// <summary>
/// Guide steps with gapped values grouped by tens: 0 to 5, 10 to 11, 20 to 21, 30 to 35, 40 to 42,
/// 50 to 53, 60 to 65, 70, then 100 to 110; adding one to step 5 gives 6, which names no step.
/// </summary>
public enum enum_NewGuideStep
{
	玩家首次进入大厅 = 0 ,
	大厅提示取消加箭头指示 = 1 , 
	玩家首次点开开始游戏按钮加箭头指示 = 2 , 
	游戏剩余时间指示 = 3 ,
	游戏公告提示栏指示 = 4 , 
	游戏道具说明基础指示 = 5 , 
	玩家主动第一次进入大厅显示任务按钮 = 10  , 
	强制玩家点击开始章节任务按钮 = 11 , 
	提示可以解锁多人模式 = 20 , 
	关闭第一次解锁模式提示 = 21 , 
	提示获得叠叠乐奖励 = 30 , 
	显示商城 = 31 , 
	箭头指向商场 = 32 , 
	箭头指向所要购买的物品 = 33 , 
	箭头指向购买确认按钮 = 34 , 
	购买成功去游戏提示 = 35 , 
	显示大厅 = 40 , 
	显示聊天窗口 = 41 , 
	显示排名信息 = 42 , 
	强制玩家点击房间大厅 = 50 , 
	强制玩家点击创建房间 = 51 , 
	强制玩家点击创建按钮 = 52 , 
	显示玩家创建房间成功 = 53 , 
	强制玩家点进聊天面板 = 60 ,
	强制玩家点击好友 = 61 , 
	强制玩家点击添加好友面板 = 62 , 
	强制玩家点击第一个好友 = 63 , 
	强制玩家添加好友 = 64 , 
	添加好友成功 = 65 , 
	强制返回箭头的指示 = 70 , 
	让玩家进入操作引导 = 100  , 
	显示让玩家切换摇杆操作的说明 = 101 , 	
	箭头指示点击设置按钮 = 102 , 
	玩家首次在设置面板选体感 = 103 , 
	玩家选择完体感 = 104 , 
	界面信息让玩家知道要跳吃金币关卡 = 105 , 
	进入吃金币的游戏关卡 = 106 , 
	进入叠汉堡模式先进入平衡操作教学 = 107 ,  
	平衡教学说明 = 108 , 
	平衡教学结束将跳叠食物 = 109,
	进入叠食物游戏关卡 =110 ,
	
}
