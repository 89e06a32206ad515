/*
 * Fills go_progress as the seconds pass and, once f_alltime is exceeded, sends the reborn message,
 * zeroes the timer and hides its own panel.
 */
using UnityEngine;

public class UI_Reborn : MonoBehaviour {
	
	public GameObject go_progress;
	
	private float f_rebortime = 0;

	private float f_alltime = 10;
	
	public void SetRebornTime(float time)
	{
		f_rebortime = 0;
		f_alltime = 10;
	}
	
	//购买立即复活道具
	private void CallBackBuyReborn()
	{
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageQuickReBorn();	//发送购买立即复活道具
	}

	// Update is called once per frame
	void Update () {
		
		f_rebortime += Time.deltaTime;
		
		if(f_rebortime> f_alltime)
		{
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageReBorn();
			f_rebortime = 0;
			
			//隐藏菜单界面
			gameObject.SetActive(false);
		}		
		else
		{
			// This is the elapsed fraction: after 4 of 10 seconds the slider shows 0.4.
			go_progress.GetComponent<UISlider>().sliderValue = f_rebortime/f_alltime;
		}
	}
}
