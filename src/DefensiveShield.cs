/*
 * A shield prop that makes a player immune. Mutiplay_Trigger sends a pickup message.
 * AddBufferAndDestory spawns the shield effect at the player, points it at the player and copies
 * i_DefensiveGroups into it. It then adds an immunity buffer of f_LastTime and destroys the prop.
 */
using UnityEngine;

public class DefensiveShield : cls_Prop {

	/// <summary>
	/// Group IDs that each spawned effect copies and later answers through ContainGroups.
	/// </summary>
	public int[] i_DefensiveGroups;
	
	public float f_LastTime=5f;
	
	public override void Single_Trigger (Collider other)
	{
		// dont use this method anymore
		Debug.LogError("No this single part , if nessary info jdoe");
	}
	
	public override void Mutiplay_Trigger (Collider other)
	{
		other.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
	}

	public void AddBufferAndDestory(PlayerController3 player)
	{
		//播放特效
		CreateAnPropDestoryEffect ();
		
		if(cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && LevelManager.GetThis().m_PlayingUIComponent)
		{
			LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
		}
	
		// create effect 
		GameObject go = AssetLoadManager.GetThis().InstantiateObject("Pr_DefensiveShield_S", player.transform.position);

		go.transform.localScale= player.transform.localScale;
		go.GetComponent<DefensiveShieldEffect>().target = player.transform;
		go.GetComponent<DefensiveShieldEffect>().SetDefensiveGroups(this.i_DefensiveGroups);
		
		//如果加载获取成功，进入免疫状态
		if(go)
		{
			player.m_BufferManager.AddBuffer(i_Group,enum_CharaterBufferType.免疫,f_LastTime,0,0,go);
		}else{
			Debug.Log("No Object Instatiate !! Please Check the AssetBundle !");
		}
		
		//执行删除
		Destroy(gameObject);
	}

}
