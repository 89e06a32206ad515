/*
 * Bridge to an Android-side Soltato SDK. Start stores the current Unity activity in a static field
 * and runs initialisation. Each static wrapper calls a same-named Java method on that activity and
 * does nothing while the field is null. Account and password strings are stored by their setters,
 * and CallBackSoltatoLogin forwards them to the SmartFox login, so both setters must run before
 * it. OnGUI shows test buttons for each wrapper.
 */
using UnityEngine;

public class SoltatoPlatform : MonoBehaviour {
	string str_account;
	string str_password;
	/// <summary>
	/// This field is static, so every instance and the static wrappers share the activity captured
	/// by the most recent Start.
	/// </summary>
	static AndroidJavaObject webView;
	// Use this for initialization
	void Start () {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		webView = jc.GetStatic<AndroidJavaObject>("currentActivity");		
		// Initialisation runs right after the activity is captured, because every wrapper returns
		// early while webView is null.
		Soltato_Intial ("YOUR_GAME_ID", "", "YOUR_GAME_MARK", "0", 2);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	/// <summary>
	/// The argument order must match what the Java method Soltato_Init expects.
	/// </summary>
	public static void Soltato_Intial(string gameId, string advert, string gameMark, string remark, int screen) {
		if (webView == null)
			return;		
		// The array elements are passed as positional Java arguments, with screen sent as an int.
		webView.Call("Soltato_Init", new object[]{gameId, advert, gameMark, remark, screen});								
	}

	public static void Soltato_ShowAnim() {
		if (webView == null)
			return;
		
		webView.Call("Soltato_ShowAnim", new object[]{});
	}

	public static void Soltato_Login() {
		if (webView == null)
			return;
		Debug.Log("Soltato_LoginSoltato_LoginSoltato_Login");
		webView.Call("Soltato_Login", new object[]{});
	}

	public static void Soltato_Regist() {
		if (webView == null)
			return;
		
		webView.Call("Soltato_Regist", new object[]{});
	}

	public static void Soltato_Pay() {
		if (webView == null)
			return;
		
		webView.Call("Soltato_Pay", new object[]{});
	}

	void SetAccountName(string str){
		str_account = str;
	}
	void SetPassword(string str){
		Debug.Log ("SetPassword");
		str_password = str;
	}
	void CallBackSoltatoLogin(){
		Debug.Log ("CallBackSoltatoLogin");
		// This sends whatever values were last stored, which may be null if a setter has not run.
		cls_SmartFoxNetwork.GetSmartFoxNetwork ().SoltatoLogin (str_account, str_password);
	}
	void CallBackSoltatoPayFinish(){
		Debug.Log ("CallBackSoltatoPayFinish");
	}



	void OnGUI(){
		// The buttons are stacked at y = 10, 60, 120 and 180 in a 100-pixel-wide column at the
		// left edge.
		if(GUI.Button(new Rect(0, 10, 100, 40), "ShowAnim")){
			Soltato_ShowAnim();
		}
		
		if(GUI.Button(new Rect(0, 60, 100, 40), "Login")){
			Soltato_Login();
		}
		
		if(GUI.Button(new Rect(0, 120, 100, 40), "Regist")){
			Soltato_Regist();
		}
		
		if(GUI.Button(new Rect(0, 180, 100, 40), "Pay")){
			Soltato_Pay();
		}
	}
}
