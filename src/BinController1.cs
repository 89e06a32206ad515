/*
 * On contact with a Player-tagged collider, spawns a damaged replacement at this position and
 * removes itself.
 */
using UnityEngine;

public class BinController1 : MonoBehaviour {
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			AssetLoadManager.GetThis().InstantiateObject("Sp_Underground_Bin_Rough_Damaga_01",transform.position);
			
			Destroy(gameObject);
		}
	}
	
}
