/// <summary>
/// Character buff states from NoBuffer at 0 up to 21; values 11 to 17 form the 小精灵_ prefixed group,
/// and 18 to 21 follow it.
/// </summary>
public enum enum_CharaterBufferType{
	
	NoBuffer 		    = 0 , 
	加速		  		= 1 , 
	减速 			    = 2 , 
	冰冻 		  		= 3 , 
	眩晕 		  		= 4 ,
	免疫	  			= 5 , 
	隐形   		  		= 6 , 
	小精灵 		        = 7 , 
	金钟罩		  		= 8 , 
	被雷击	  			= 9 ,
	被困水泡   		    = 10 , 
	
	小精灵_撞击      	= 11 , 
	小精灵_偷汉堡       = 12 , 
	小精灵_冰冻   		= 13 , 
	小精灵_蒙眼      	= 14 , 
	小精灵_加速   		= 15 , 
	小精灵_眩晕     	= 16 , 
	小精灵_水弹     	= 17 , 
	炸弹   		        = 18 , 
	电网   		 		= 19 ,
	蒙眼   		 		= 20 ,
	邪恶龙_恐惧   		= 21 ,
}
