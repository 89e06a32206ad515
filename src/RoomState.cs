/// <summary>
/// Room states starting at 200004; the next two members implicitly take 200005 and 200006.
/// </summary>
public enum RoomState
{
	游戏进行中 = 200004,
	玩家已准备,
	玩家未准备,
}
