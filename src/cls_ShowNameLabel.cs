/*
 * Billboard for a name label: it takes the main camera's rotation and, when isScale is set, grows
 * with distance.
 */
using UnityEngine;

public class cls_ShowNameLabel : MonoBehaviour {
	private GameObject m_playerGO;
	public bool isScale = true;
	public void SetPlayer (GameObject player) {
		m_playerGO = player;
	}

	void LateUpdate () {

		// Without a main camera nothing is updated.
		if (Camera.mainCamera == null) {
			return;
		}
		float l_f_distance = Vector3.Distance(Camera.mainCamera.transform.position,transform.position);
		if (isScale) {
			// Scale is distance/22, so at 22 units it is 1 and at 11 units 0.5.
			l_f_distance = 0.5f * l_f_distance/11;
			transform.localScale = new Vector3(l_f_distance,l_f_distance,l_f_distance);
		}


		transform.rotation = (Camera.mainCamera.transform.rotation);


	}

}
