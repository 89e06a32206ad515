/*
 * A coin prop that spawns a gold particle burst and feeds two star-level coin counters.
 * Single_Trigger shows the alert, adds one to both counters, spawns the burst and destroys the
 * coin. Mutiplay_Trigger plays the coin sound and sends a pickup message. AddBufferAndDestory
 * spawns the burst for any player, but shows the alert and score and adds to the counters only for
 * the local player.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(SphereCollider))]

//道具金币
public class CoinController : cls_Prop
{
	public ParticleSystem m_ParticleSystem;
	
	public override void Single_Trigger(Collider other)
	{
		SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement);
		
		GameObject go = Instantiate(Resources.Load("Prefabs/Effect/E_Gold_Particle_02")) as GameObject;
		StarLevelManager.GetStarLevelManager().AddCount (enum_StarLevelEvents.星级事件_叠加拾取金币个数, 1);
		StarLevelManager.GetStarLevelManager().AddCount (enum_StarLevelEvents.星级事件_连续吃金币, 1);
		
		go.transform.position=transform.position;
		// The burst removes itself after 0.75 seconds, while the coin is destroyed at once.
		Destroy(go,0.75f);
		Destroy(gameObject);
	}
	
	public override void Mutiplay_Trigger(Collider other)
	{
		audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
		audio.Play();
		other.gameObject.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);	
	}
	
	//删除
	public void AddBufferAndDestory(PlayerController3 player)
	{
		if( cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() &&
			GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI"))
		{
			LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
			
			//得分
			LevelManager.GetThis().m_PlayingUIComponent.ShowGetScore(LevelManager.GetFoodScore(126));

			StarLevelManager.GetStarLevelManager().AddCount (enum_StarLevelEvents.星级事件_叠加拾取金币个数, 1);
			StarLevelManager.GetStarLevelManager().AddCount (enum_StarLevelEvents.星级事件_连续吃金币, 1);

		}
		
		GameObject go = Instantiate(Resources.Load("Prefabs/Effect/E_Gold_Particle_02")) as GameObject;

		go.transform.position=transform.position;
		Destroy(go,0.75f);
		Destroy(gameObject);
	}
}
