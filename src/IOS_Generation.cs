/// <summary>
/// Device screen categories: three iOS entries, three Android aspect entries, then Unknow last at
/// six.
/// </summary>
public enum IOS_Generation
{
	Iphone4,
	Iphone5,
	Ipad,
	Android_5_3,		//Android 分辨率
	Android_16_10,
	Android_1024_600,
	
	Unknow,
}
