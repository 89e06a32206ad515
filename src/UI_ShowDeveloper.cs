/*
 * Scrolls go_root upward every frame from the origin until its local y reaches f_buttomArea, then
 * pins it there; a negative y is reset to zero.
 */
using UnityEngine;

public class UI_ShowDeveloper : MonoBehaviour {
	
	public GameObject go_root;
		
	public float f_buttomArea = 915;
	public float f_MoveSpeed = 0.2f;
	
	// Use this for initialization
	void Start () {
		go_root.transform.localPosition = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		MoveLogic();
	}
	
	private void MoveLogic()
	{
		if(go_root.transform.localPosition.y < f_buttomArea)
		{
			// Movement is scaled by deltaTime, so f_MoveSpeed is a per-second amount along the
			// object's own up axis.
			go_root.transform.Translate(Vector3.up*Time.deltaTime*f_MoveSpeed);
		}
		else
		{
			go_root.transform.localPosition = Vector3.up*f_buttomArea;
		}
		
		if(go_root.transform.localPosition.y < 0)
		{
			go_root.transform.localPosition = Vector3.zero;
		}
	}
	
	private void OnCallBackDestroy()
	{
		UICamera.ReturnBackUICameraEX();
		Destroy(gameObject);
	}
}
