/*
 * Wraps native iOS functions and the Unity Social API in static helpers for purchases, loading and
 * message screens, and Game Center. The extern declarations bind to functions linked into the app
 * binary itself, so they work only in an iOS build. Loading and message screens are prefabs loaded
 * from Resources, and one static field keeps the loading screen instance between show and destroy.
 * The Game Center helpers do nothing until GameCenterAuthenticate has succeeded.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class cls_ObjectCClass : MonoBehaviour
{
    ///////////////////////////////////////////iOS扩展/////////////////////////////////////////////
    [DllImport("__Internal")]
    public static extern void _IOSSendMessage(int messageID, string title, string message,
        string firstButtonName, string secondButtonName, string unityGOName, string unityFuncName);


    [DllImport("__Internal")]
    public static extern bool _canMakePurchases();


    [DllImport("__Internal")]
    public static extern void _RequestProducts();

    /// <summary>
    /// Holds only the most recent loading screen, so showing it twice without destroying it leaves
    /// the first instance untracked.
    /// </summary>
    private static GameObject go_waitting;
    //调用"_ShowWaitingAlart"
    [DllImport("__Internal")]
    private static extern void _ShowWaitingAlart();

    //调用"_DestroyWaitingAlart"
    [DllImport("__Internal")]
    private static extern void _DestroyWaitingAlart();

    //app store 购买商品
    [DllImport("__Internal")]
    private static extern void _buyProduct(string productIndenID);

    [DllImport("__Internal")]
    public static extern void currentLanguage();

    [DllImport("__Internal")]
    public static extern bool IsLanguage_Chinese();

    [DllImport("__Internal")]
    public static extern bool _connectedToNetwork();

    [DllImport("__Internal")]
    public static extern void CreateLocalPushNotification(string str,int secondTime,int repeatTime);

    [DllImport("__Internal")]
    public static extern void DestoryLocalPushNotification();

    [DllImport("__Internal")]
    public static extern void TCWBLogin();

    [DllImport("__Internal")]
    public static extern void TCWBLogOut();

    [DllImport("__Internal")]
    public static extern void TCWBPost(string text);

    //显示loading界面
    public static void ShowWaitingAlart()
    {

        go_waitting =  Instantiate(Resources.Load("Prefabs/UI/UI_Waitting")) as GameObject ;
       
    }

    //隐藏loading界面
    public static void DestroyWaittingAlart()
    {
         // Unity's object bool test is false for null or already destroyed objects, so calling
         // this when no screen is shown does nothing.
         if(go_waitting)
			Destroy(go_waitting);
    }

	//购买商品
	public static void BuyProduct(string productID)
	{

        // When offline, the purchase is skipped with only a log line, and the caller gets no
        // result either way.
        bool connect = _connectedToNetwork();
        if (!connect)
        {
            print("disconnect ");
            return;

        }
        else
        {

            _buyProduct(productID);

        }
			
	}


    //***********ios 系统警告框
    //messageid,有关messageid 是这个弹出警告框是用来干什么的，传过来的参数就可以区分
    //title是Title   message
    //firstButtonName 为第一个按钮命名 
    //secondButtonName 为第二个按钮命名 
    //unityGOName 表示unity中那个GameObject来接收这个回调  
    //unityFuncName 表示gameobject里的那个public方法来接收回调 
    public static void ShowMessageBox(int messageID, string title, string message,
        string firstButtonName, string secondButtonName = "", string unityGOName = "", string unityFuncName = "")
    {
		{
			// Reuses a message box already in the scene under this name, otherwise instantiates
			// the prefab. It then passes the title, the message and the callback object and method
			// names to it.
			GameObject go = GameObject.Find("UI_SystemMessgeBox");
			
			if( go == null )
			{
				
				go = Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject ;
			}
			
			go.GetComponent<UI_SystemMessgeBox>().SetMessageBox( title , message , unityGOName , unityFuncName);
			
		}
    }
	
	public static void GameCenterAuthenticate()
	{
		// The result arrives asynchronously in HandleAuthenticated, which only logs it. Later
		// calls check Social.localUser.authenticated instead.
		Social.localUser.Authenticate(HandleAuthenticated);
	}
	
	static void HandleAuthenticated(bool success) {
		Debug.Log("*** HandleAuthenticated: success = " + success);
		if (success) {

		}
	}

	public static void GameCenteReportProgress(string achievementId,double progress)
	{
		// Calls made before authentication return silently and drop the progress report.
		if (Social.localUser.authenticated) 
		{
			Social.ReportProgress(achievementId, progress, HandleProgressReported);
		}
	}

	static void HandleProgressReported(bool success) {
		Debug.Log("*** HandleProgressReported: success = " + success);
	}
	
	public static void GameCenterShowAchievements()
	{
		if (Social.localUser.authenticated) 
		{
			Social.ShowAchievementsUI();
		}
	}
	
	public static void GameCenterShowLeaderboard()
	{
		if (Social.localUser.authenticated) 
		{
			Social.ShowLeaderboardUI();
		}
	}

	public static void GameCenterReportScore(string leaderboardId,long score)
	{
		if (Social.localUser.authenticated) 
		{
			Social.ReportScore(score, leaderboardId, HandleScoreReported);
		}
	}

	static void HandleScoreReported(bool success) {
		Debug.Log("*** HandleScoreReported: success = " + success);
	}
}
