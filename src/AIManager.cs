/*
 * Spawns one copy of the AIPlayer prefab at this object's position and rotation when the scene
 * starts, and names it AIPlayer.
 */
using UnityEngine;

public class AIManager : MonoBehaviour {
	public GameObject AIPlayer;
	// Use this for initialization
	void Start () {
		GameObject m_GameObject = Instantiate(AIPlayer,transform.position,transform.rotation) as GameObject;
		m_GameObject.name = "AIPlayer";
	}
}
