/*
 * Shows a pop-up label in three stages driven by Update: it grows from a tiny scale, holds for
 * f_wattingTime seconds, then fades out and deactivates its object. SetString restarts the
 * sequence, resetting the text, alpha, scale and all timers.
 */
using UnityEngine;

public class UI_Show_Announcement3 : MonoBehaviour {

	public GameObject go_label;
	
	private float f_scaleDelta = 100.0f;
	
	private float f_scaleTime = 0;
	
	private float f_alphaTime = 0;
	
	private float f_wattingTime = 2.0f;
	
	int state = 0;
	
	public void SetString(string str)
	{
		go_label.GetComponent<UILabel>().text = str;
		go_label.GetComponent<UILabel>().color = new Color(go_label.GetComponent<UILabel>().color.r,
			go_label.GetComponent<UILabel>().color.g,
			go_label.GetComponent<UILabel>().color.b,1);
		
		go_label.transform.localScale = Vector3.one*0.01f;

		f_scaleTime = 0;
		f_alphaTime = 1;
		f_wattingTime = 2.0f;
		state = 0; 
	}
	
	public void Logic()
	{
		switch(state)
		{
			case 0:
				
				f_scaleTime += Time.deltaTime;

				if(f_scaleTime>0)
				{
					// Scale grows at 100 per second, reaching about 30 when the stage ends at 0.3
					// seconds.
					go_label.transform.localScale = Vector3.one*(f_scaleDelta*f_scaleTime);
				}
				
				if(f_scaleTime>=0.3f)
				{
					state = 1;
				}
				
			break;

			case 1:
				
				f_wattingTime -= Time.deltaTime;

				if(f_wattingTime<=0)
				{
					state = 2;
				}

			break;

			case 2:
				
				// Alpha starts at 1 from SetString, so the fade lasts about one second.
				f_alphaTime -= Time.deltaTime;
				
				go_label.GetComponent<UILabel>().color = new Color(go_label.GetComponent<UILabel>().color.r,
					go_label.GetComponent<UILabel>().color.g,
					go_label.GetComponent<UILabel>().color.b,f_alphaTime);
				
				if(f_alphaTime<=0)
				{
					gameObject.SetActive(false);
				}
			
			break;
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		Logic();
	}

}
