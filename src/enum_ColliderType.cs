/// <summary>
/// Collider roles numbered 0 to 6, from ObjectBox through Player to gauze.
/// </summary>
public enum enum_ColliderType
{
	ObjectBox = 0 , 
	Hole = 1 , 
	CameraBox = 2 , 
	WinPlace = 3 , 
	BeginPlace = 4 , 
	Player = 5 , 
	gauze = 6 , 
}
