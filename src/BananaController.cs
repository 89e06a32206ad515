/*
 * A banana prop that stuns whoever touches it, and turns each frame to face the main camera.
 * Single_Trigger does all the work at once: effects, prop alert, a stun buffer of f_LastTime, then
 * it destroys itself. Mutiplay_Trigger only sends a pickup message with i_Index.
 * AddBufferAndDestory applies the same effect and buffer to a given player.
 */
using UnityEngine;

//道具香蕉

[System.Serializable]
[RequireComponent(typeof(SphereCollider))]

public class BananaController : cls_Prop
{
	public float f_LastTime = 10.0f;

	void Update()
	{
		// Negating the camera's forward and dropping Y turns the banana toward the camera around
		// the vertical axis only.
		if(Camera.mainCamera)
		transform.forward= new Vector3(-Camera.main.transform.forward.x,0,-Camera.main.transform.forward.z);
	}
	
	public override void Single_Trigger(Collider other)
	{	
		//创建爆炸效果
		CreateAnPropDestoryEffect();
		
		//执行眩晕状态以及特效
		GameObject go = AssetLoadManager.GetThis().InstantiateObject("Pr_Slide_Yanwu_01_S",Vector3.zero);
		// Parenting the smoke to the player and zeroing its local position and rotation pins it to
		// the player's origin, so it moves with them.
		go.transform.parent=other.transform;
		go.transform.localPosition=Vector3.zero;
		go.transform.localRotation=Quaternion.identity;
		SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement);

		other.GetComponent<SinglePlayerController>().m_BufferManager.AddBuffer(i_Group,enum_CharaterBufferType.眩晕,f_LastTime,0,0,go);
		
		//执行删除
		Destroy(gameObject);
	}
	
	public override void Mutiplay_Trigger(Collider other)
	{
		//向服务器发送获取道具的消息
		other.gameObject.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);	
	}
	
	public void AddBufferAndDestory(PlayerController3 player)
	{
		//              如果属于本地玩家，显示信息提示

		CreateAnPropDestoryEffect();
		
		// The alert is shown only when the stunned player is the local one and the network playing
		// UI exists.
		if(cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI"))
		{
			LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
		}
		
		GameObject go = AssetLoadManager.GetThis().InstantiateObject("Pr_Slide_Yanwu_01_S",Vector3.zero);
		go.transform.parent=player.transform;
		go.transform.localScale= player.transform.localScale;
		go.transform.localPosition=Vector3.zero;
		go.transform.localRotation=Quaternion.identity;
		
		player.m_BufferManager.AddBuffer(i_Group,enum_CharaterBufferType.眩晕,f_LastTime,0,0,go);
		Destroy(gameObject);
	}	
}
