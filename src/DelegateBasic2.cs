/*
 * Compares the cost of 50000 delegate calls with 50000 SendMessage calls. Both paths reach the
 * same handler, and the handler counts calls and logs the elapsed real time.
 */
using UnityEngine;

public class DelegateBasic2 : MonoBehaviour
{
    public delegate void MyDelegate(string arg1);

    public MyDelegate myDelegate;
	private bool isStart;
	
	private float timeStart;
	private int count;
    void Start()
    {
        myDelegate += new MyDelegate(myFunciton1);
    }
	private bool isStartSendMessage;
	
    void Update()
    {
		
		// The OnGUI buttons only raise flags. Update clears each flag before running its loop, so
		// one click runs exactly one batch.
		if(isStart)
		{
			isStart = false;
			count = 0;
			timeStart = Time.realtimeSinceStartup;
			Debug.Log("Start = " + timeStart);
			for(int i=0;i<50000;++i)
			{
				if(myDelegate!= null){
            		// The loop calls myFunciton1 directly through the delegate.
            		myDelegate(string.Empty);
				}
			}
		}
		
		if(isStartSendMessage)
		{
			isStartSendMessage = false;
			
			count  = 0;
			timeStart = Time.realtimeSinceStartup;
			Debug.Log("Start = " + timeStart);
			for(int i=0;i<50000;++i)
			{
				// SendMessage looks the method up by name on every call, and DontRequireReceiver
				// suppresses errors when no receiver exists.
				this.gameObject.SendMessage("myFunciton1",string.Empty,SendMessageOptions.DontRequireReceiver);
			}
		}
    }

    void OnGUI()
    {
        if (GUILayout.Button("INVOKE Delegate"))
        {
            isStart = true;
        }
        if (GUILayout.Button("SendMessage"))
        {
			isStartSendMessage = true;
        }
    }

    void myFunciton1(string s)
    {   
		// The count is reset before each batch, so the 50000th call marks the end of the batch and
		// logs the time since timeStart.
		count++;
		if(count == 50000)
		{
			Debug.Log("End = " + Time.realtimeSinceStartup);
			Debug.Log("Time Spent = " + (Time.realtimeSinceStartup - timeStart));
		}
    }

    void myFunciton2(string s)
    {   
    }
}
