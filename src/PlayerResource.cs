using UnityEngine;

/// <summary>
/// What the player wears, as the evil dragon reads it to pick its fear effect; set on the player.
/// </summary>
public class PlayerResource : MonoBehaviour
{
	public int ueqiyifu;		// 上衣
	public int ueqikuzi;		// 裤子
	public int ueqixieqian;		// 鞋

	public OtherModeData outputMe()
	{
		OtherModeData data = new OtherModeData();
		data.ueqiyifu = ueqiyifu;
		data.ueqikuzi = ueqikuzi;
		data.ueqixieqian = ueqixieqian;
		return data;
	}
}

public class OtherModeData
{
	public int ueqiyifu;
	public int ueqikuzi;
	public int ueqixieqian;
}
