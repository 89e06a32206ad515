/*
 * When an object named Tr_Underground_Barrel_Iron_02 enters this trigger, this records a star
 * event and passes that object to the single-player game logic. The match is by name only.
 */
using UnityEngine;

public class OilBox_Area : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		if (other.name == "Tr_Underground_Barrel_Iron_02") {
			StarLevelManager.GetStarLevelManager().AddCount(enum_StarLevelEvents.星级事件_成功推油漆桶,1);
			SingleModeManager.GetThis().GetGameLoginc().ReachFatPanda(other.gameObject);
		}
	}


}
