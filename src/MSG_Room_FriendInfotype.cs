/// <summary>
/// Which friend menu opens for a player: the value picks Prefabs/Talking/friendInfoUI&lt;N&gt;.
/// </summary>
public enum MSG_Room_FriendInfotype
{
	normal = 0 , 
	friend = 1 , 
	blackList = 2 , 
}
