/*
 * While a collider tagged hideBuilding stays in this trigger, gives it a HideBuildingController
 * when missing and sets its count time to 0.2.
 */
using UnityEngine;

public class CameraHideBuilding : MonoBehaviour {
	
	void OnTriggerStay( Collider other )
	{
		if(other.tag == "hideBuilding")
		{
			HideBuildingController hideBuildingController = other.transform.GetComponent<HideBuildingController>();
			if(hideBuildingController==null)
			{
				hideBuildingController = other.transform.gameObject.AddComponent<HideBuildingController>();	
			}
			hideBuildingController.SetCountTime(0.2f);
		}	
	}
}
