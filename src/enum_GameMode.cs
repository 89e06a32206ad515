/// <summary>
/// Game modes 0 to 6: one Single_ mode, five Multi_ modes, then 测试模式 at 6.
/// </summary>
public enum enum_GameMode
	{
		Single_通关模式  = 0,  
		Multi_积分模式  = 1,  
		Multi_抢食物  = 2,  
		Multi_踢足球 		 = 3 , 
		Multi_偷食物 		 = 4 , 
		Multi_一起送汉堡 	 = 5 , 
		测试模式            = 6 ,  
		
		
	};
