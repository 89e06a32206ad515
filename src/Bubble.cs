/*
 * A water-bubble prop that traps a player. Only Mutiplay_Trigger is live, and it reports the hit
 * only when the colliding player is the local one. AddBufferAndDestory shows the alert for the
 * local player and spawns the bubble effect at the player. It adds a trapped buffer of f_LastTime
 * when the effect loaded, and destroys the prop either way.
 */
using UnityEngine;

public class Bubble : cls_Prop {

	public float f_LastTime=5f;
	
	public override void Single_Trigger (Collider other)
	{
		// dont use this method anymore
		Debug.LogError("No this single part , info jdoe ");
	}
	
	public override void Mutiplay_Trigger (Collider other)
	{
		if(other.GetComponent<PlayerController3>().GetPlayerID() == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageHitWaterBubble( i_Index );
	}
	
	public void AddBufferAndDestory(PlayerController3 player)
	{
		if(cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && LevelManager.GetThis().m_PlayingUIComponent)
		{
			LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
		}
	
		// create effect 
		GameObject go = AssetLoadManager.GetThis().InstantiateObject("Pr_BubbleEffect",player.transform.position);
		go.transform.localScale= player.transform.localScale;
		
		//如果加载获取成功，进入被困水泡状态
		if(go)
		{
			player.m_BufferManager.AddBuffer(i_Group,enum_CharaterBufferType.被困水泡,f_LastTime,0,0,go);
		}else{
			Debug.Log("No Object Instatiate !! Please Check the AssetBundle !");
		}
		
		//执行删除
		Destroy(gameObject);
	}
}
