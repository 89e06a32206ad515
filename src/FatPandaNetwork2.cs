/*
 * Same fat panda behaviour as the team version but without a team check, and each accepted
 * delivery also shows a score effect on the network playing UI.
 */
using UnityEngine;

public class FatPandaNetwork2 : MonoBehaviour {
	
	// Update is called once per frame
	
	void Update () {

		if(!animation.IsPlaying("An_Panda_Fat_Eat_01"))
			{
			animation.Play("An_Panda_Fat_Stand_01");
		}
	}
	
	void OnTriggerEnter (Collider other) {
		
		if(other.tag == "Player")
		{
			// Only the local player's own animal carrying at least one food is accepted; other
			// players entering the trigger change nothing here.
			if(	cls_PlayerData.GetPlayerData().GetMyAnimal().animalId==other.transform.GetComponent<PlayerController3>().GetPlayerID() && other.transform.GetComponent<PlayerController3>().m_FoodsList.Count>0)
			{
				animation.Play("An_Panda_Fat_Eat_01");
				animation["An_Panda_Fat_Eat_01"].wrapMode=WrapMode.Once;
				cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageUpdateHambury();
				other.transform.GetComponent<PlayerController3>().ThrowFood(gameObject);
				AddScoreEffectController.ShowAddScoreEffect (NetWorkPlayingUI.GetNetWorkPlayingUI().transform);
			}
			
		}
	}
}
