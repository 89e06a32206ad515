/*
 * Receives controller input passed in from the Android side as string messages and exposes it to
 * Unity code. The key callbacks parse an integer key code and show the cursor for Start or Select;
 * the four joystick setters parse float axes into static fields, which the static getters read
 * from anywhere. Start caches the current Android activity, and the static Nibirut_ calls invoke
 * Java methods on it, doing nothing until Start has run. OnGUI draws the axis values and three
 * test buttons.
 */
using UnityEngine;

public class NibiruManager : MonoBehaviour {
	public enum NibiruKeycode
	{
		KEYCODE_UP           = 19,
		KEYCODE_DOWN         = 20,
		KEYCODE_LEFT         = 21,
		KEYCODE_RIGHT        = 22,
		
		KEYCODE_UP_LEFT      = 125,
		KEYCODE_UP_RIGHT     = 126,
		KEYCODE_DOWN_LEFT    = 127,
		KEYCODE_DOWN_RIGHT   = 128,
		
		KEYCODE_BUTTON_Y = 96,
		KEYCODE_BUTTON_B = 97,
		KEYCODE_BUTTON_X = 98,
		KEYCODE_BUTTON_A = 99,
		
		KEYCODE_BUTTON_L1    = 102,
		KEYCODE_BUTTON_R1    = 103,
		KEYCODE_BUTTON_L2    = 104,
		KEYCODE_BUTTON_R2    = 105,
		KEYCODE_BUTTON_START = 108,
		KEYCODE_BUTTON_SELECT= 109,
	}
	
	/// <summary>
	/// The current activity, set in Start; while it is null the Nibirut_ calls return without doing
	/// anything.
	/// </summary>
	private static AndroidJavaObject webView;
	
	//joystick values
	private static float	f_joystickLeft_X=0.0f;
	/// <summary>
	/// Latest axis values, static so the getters work without an instance; each keeps its last
	/// value until the next update arrives.
	/// </summary>
	private static float	f_joystickLeft_Y=0.0f;
	private static float	f_joystickRight_X=0.0f;
	private static float	f_joystickRight_Y=0.0f;
	

	void CallBackControllerKeyDown(string strkeyCode)
	{
		// int.Parse throws FormatException on a non-numeric string; codes not handled in the
		// switch are only logged.
		int keyCode = int.Parse(strkeyCode);
		Debug.Log("CallBackControllerKeyDown"+keyCode);
		switch((NibiruKeycode)keyCode)
		{
			case NibiruKeycode.KEYCODE_BUTTON_START:
			case NibiruKeycode.KEYCODE_BUTTON_SELECT:
			Nibirut_ShowCursor();
			break;
			
		}
	}
	
	void CallBackControllerKeyUp(string strkeyCode)
	{
		int keyCode = int.Parse(strkeyCode);
		Debug.Log("CallBackControllerKeyUp"+keyCode);
	}
	
	void SetNibiruJoyStick_LX(string lx)
	{
		f_joystickLeft_X = float.Parse(lx);
	}
	
	void SetNibiruJoyStick_LY(string ly)
	{
		f_joystickLeft_Y = float.Parse(ly);
	}
	
	void SetNibiruJoyStick_RX(string rx)
	{
		f_joystickRight_X = float.Parse(rx);
	}
	
	void SetNibiruJoyStick_RY(string ry)
	{
		f_joystickRight_Y = float.Parse(ry);
	}

	public static float GetNibiruJoyStick_LX()
	{
		return f_joystickLeft_X;
	}
	
	public static float GetNibiruJoyStick_LY()
	{
		return f_joystickLeft_Y;
	}
	
	public static float GetNibiruJoyStick_RX()
	{
		return f_joystickRight_X;
	}
	
	public static float GetNibiruJoyStick_RY()
	{
		return f_joystickRight_Y;
	}
	
	//连接暖兔控制器
	public static void Nibirut_Connect()
	{
		if(webView == null)
			return;
		webView.Call("ShowNibiruConnect");
	}
	
	//显示准星
	public static void Nibirut_ShowCursor()
	{
		if(webView == null)
			return;
		webView.Call("ShowCursor");
	}
	
	//隐藏准星
	public static void Nibirut_HideCursor()
	{
		if(webView == null)
			return;
		webView.Call("HideCursor");
	}

	void Start () 
	{
		//活动不销毁
		Object.DontDestroyOnLoad(gameObject);	
		// The object is kept across scene loads so the callbacks keep a receiver; the activity is
		// read from UnityPlayer's static currentActivity field.
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		webView = playerClass.GetStatic<AndroidJavaObject>("currentActivity");			
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnGUI()
	{
		// Debug overlay: axis readouts at x 500 and test buttons at x 150 that call the same
		// static methods.
		GUI.Label(new Rect(500,0,200,40),"lx:"+GetNibiruJoyStick_LX());
		GUI.Label(new Rect(500,40,200,40),"ly:"+GetNibiruJoyStick_LY());
		GUI.Label(new Rect(500,80,200,40),"rx:"+GetNibiruJoyStick_RX());
		GUI.Label(new Rect(500,120,200,40),"ry:"+GetNibiruJoyStick_RY());
		
		if(GUI.Button(new Rect(150,50,100,40),"connect"))
		{
			Nibirut_Connect();
		}
		
		if(GUI.Button(new Rect(150,100,100,40),"showcursor"))
		{
			Nibirut_ShowCursor();
		}
		
		if(GUI.Button(new Rect(150,150,100,40),"hidecursour"))
		{
			Nibirut_HideCursor();
		}
	}
}
