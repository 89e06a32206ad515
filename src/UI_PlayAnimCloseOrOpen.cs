using UnityEngine;

public class UI_PlayAnimCloseOrOpen : MonoBehaviour {
	
	public GameObject animGO;
	
	private bool isOpen = true;
	
	//播放动画
	private void CallBackPlayAnimOpenOrClose()
	{
		if(isOpen)
		{
			animGO.animation.Play("CloseBoard");
		}
		else
		{
			animGO.animation.Play("OpenBoard");
		}
		
		isOpen = !isOpen;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
