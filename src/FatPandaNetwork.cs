/*
 * Networked fat panda for one team: it idles on its stand clip unless eating, and takes food only
 * from the local player's own animal.
 */
using UnityEngine;

public class FatPandaNetwork : MonoBehaviour {
	
	public bool b_BlueTeam;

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
			// All three must hold: the player's ID matches the local animal's animalId, its team
			// equals b_BlueTeam, and it carries at least one food; the server is told before the
			// throw.
			if(	cls_PlayerData.GetPlayerData().GetMyAnimal().animalId==other.transform.GetComponent<PlayerController3>().GetPlayerID() && other.transform.GetComponent<PlayerController3>().GetIsBlueTeam()==b_BlueTeam && other.transform.GetComponent<PlayerController3>().m_FoodsList.Count>0)
			{
				animation.Play("An_Panda_Fat_Eat_01");
				animation["An_Panda_Fat_Eat_01"].wrapMode=WrapMode.Once;
				cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageUpdateHambury();
				other.transform.GetComponent<PlayerController3>().ThrowFood(gameObject);
			}

		}
	}
}
