/*
 * Drives the login scene: Start plays the login music, finds or creates the SmartFox network and
 * player-data objects, and fills the login labels from a small file in persistent storage. The
 * version callback arms a 30-second ConnectTimeOut, then a coroutine fetches the server's version
 * text. Matching, empty or unflagged versions fall through to VisitorLogin, while a version
 * GlobalController.CheckVersion flags cancels the timeout and shows an update box. VisitorLogin
 * sends the guest login once AssetLoadManager reports its login load done; otherwise it sets a
 * flag on that manager. Other handlers toggle the forgot-password and register panels and validate
 * registration fields before sending them.
 */
using UnityEngine;
using System.Collections;

public class LoginManager : MonoBehaviour 
{
	public GameObject	m_ForgotPassword;
	public GameObject	m_Register;
	public GameObject	m_GlobalManager;
	
	public GameObject	m_LoginPanel;
	public GameObject	m_LableUserName;
	public GameObject	m_LableUserPassword;
	
	
	#region regist
	public GameObject	m_RegistUserName;
	public GameObject	m_RegistPassWord;
	public GameObject	m_RegistRepeatPassWord;
	public GameObject	m_RegistEmail;
	#endregion
	
	/// <summary>
	/// Cached by IntialSmartFoxNetWork and used only by CallbackLogin; the other methods call
	/// cls_SmartFoxNetwork.GetSmartFoxNetwork() each time.
	/// </summary>
	private cls_SmartFoxNetwork	m_SmartFoxNetWork = null;
	private	cls_PlayerData		m_playerData = null;
	
	//登陆玩家收到下载版本号回调
	public void OnCallBackDownLoadVersion()
	{
		// The error branch and the update-required branch of DownLoadVersion cancel this timeout,
		// while the branches that go straight to VisitorLogin leave it pending.
		cls_SmartFoxNetwork.GetSmartFoxNetwork().Invoke("ConnectTimeOut",30.0f);
		if(!cls_SmartFoxNetwork.GetSmartFoxNetwork().CheckShowSoltatoLogin())
		{
			cls_ObjectCClass.ShowWaitingAlart();
			StartCoroutine("DownLoadVersion");//开始下载版本号
		}
	}
		
	IEnumerator DownLoadVersion()
	{
		WWW www  = new WWW("http://"+cls_SmartFoxNetwork.GetSmartFoxNetwork().shopListServerName+":10001"+GlobalController.GetRealServerFileName(FileData.FileData_游戏版本号));
        Debug.Log("下载版本号文件：http://"+cls_SmartFoxNetwork.GetSmartFoxNetwork().shopListServerName+":10001"+GlobalController.GetRealServerFileName(FileData.FileData_游戏版本号));
		yield return  www;
		
		// A failed download does not block play: the timeout and waiting alert are cleared and a
		// guest login is attempted.
		if(www.error != null)
		{
			cls_SmartFoxNetwork.GetSmartFoxNetwork().CancelInvoke("ConnectTimeOut");
			cls_ObjectCClass.DestroyWaittingAlart();
			VisitorLogin();
		}
		else
		{
			if(www.isDone)
			{
				string oldVersion = GlobalController.GetGameVersion();
				string newVersion = www.text;
				Debug.Log("得到服务器版本号"+newVersion);
				if(oldVersion == newVersion)
				{
                    Debug.Log("版本号一致");

					VisitorLogin();
				}
				else 
				{
                    Debug.Log("版本号不一致");

					// Empty server text, or a difference CheckVersion does not flag, is treated
					// like a match and logs in as guest. Only a flagged version stops here, with a
					// message box and no login.
					if(!string.IsNullOrEmpty(newVersion) && GlobalController.CheckVersion(oldVersion,newVersion))
					{
						cls_SmartFoxNetwork.GetSmartFoxNetwork().CancelInvoke("ConnectTimeOut");
						cls_ObjectCClass.DestroyWaittingAlart();
						cls_ObjectCClass.ShowMessageBox(1,string.Empty,"发现最新版本"+newVersion+"，您需要更新才能继续游戏","确定",string.Empty,string.Empty,string.Empty);
					}
					else
					{
						VisitorLogin();
					}
				}
				 print("下载版本配置完毕");
			}
		}
	}
	
	
	public void VisitorLogin()
	{
		//先判断角色包是否未下载完成

		if(AssetLoadManager.GetThis().b_LoginLoadDone)
		{
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageGuestLogin();
		}
		else
		{
            Debug.Log("角色包并未下载完成，等待加载完成回调。");
        	// Defers the guest login by setting the flag on AssetLoadManager; this method does not
        	// retry on its own.
        	AssetLoadManager.GetThis().b_LoginRecallBack = true;
		}
	}
	
	public void ForgotPassword()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();
		
		m_ForgotPassword.SetActive(true);
	}
	
	public void ForgotConfirm()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();
		
		m_ForgotPassword.SetActive(false);
		// Sends whatever the login user-name label holds, which LoadNameAndPassWord may have
		// filled at Start.
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMesssageForgetPassword(m_LableUserName.GetComponent<UILabel>().text);
		
		m_GlobalManager.GetComponent<GlobalController>().PlayUICommonSound();
	}
	
	public void Register()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();
		
		m_Register.SetActive(true);
		m_LoginPanel.SetActive(false);
		
		m_GlobalManager.GetComponent<GlobalController>().PlayUICommonSound();
	}
	
	public void BackToLogin()
	{
		GlobalController.GetThis().PlayUICommonSoundReturn();
		
		m_Register.SetActive(false);
		m_LoginPanel.SetActive(true);
	}
	
	public void RegisterConfirm()
	{
		GlobalController.GetThis().PlayUICommonSoundSure();
		
		string username 	= m_RegistUserName.GetComponent<UILabel>().text;
		string password 	= m_RegistPassWord.GetComponent<UILabel>().text;
		string repeatPsw 	= m_RegistRepeatPassWord.GetComponent<UILabel>().text;
		string email 		= m_RegistEmail.GetComponent<UILabel>().text;
		
		// Checks run in order: username, password, repeat, email, then equality. The first failure
		// shows a box and returns, so an empty username with an empty email shows only the
		// username prompt.
		if(string.IsNullOrEmpty(username))
		{
			cls_ObjectCClass.ShowMessageBox(0,"请输入用户名",string.Empty,"确定",string.Empty,string.Empty,string.Empty);
			return;
		}
		
		if(string.IsNullOrEmpty(password))
		{
			cls_ObjectCClass.ShowMessageBox(0,"请输入密码",string.Empty,"确定",string.Empty,string.Empty,string.Empty);
			return;
		}
		
		if(string.IsNullOrEmpty(repeatPsw))
		{
			cls_ObjectCClass.ShowMessageBox(0,"请输入确定密码",string.Empty,"确定",string.Empty,string.Empty,string.Empty);
			return;
		}
		
		if(string.IsNullOrEmpty(email))
		{
			cls_ObjectCClass.ShowMessageBox(0,"请输入邮箱地址",string.Empty,"确定",string.Empty,string.Empty,string.Empty);
			return;
		}
		
		// Emptiness is already ruled out, so a mismatch here means both fields have text.
		if(password != repeatPsw)
		{
			cls_ObjectCClass.ShowMessageBox(0,"前后输入密码不一致",string.Empty,"确定",string.Empty,string.Empty,string.Empty);
			return;
		}
		
		
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRegist(username, password, email);
		m_GlobalManager.GetComponent<GlobalController>().PlayUICommonSoundSure();
	}
	
	
	
	// Use this for initialization
	void Start () 
	{		
		//播放音乐
		GlobalController.GetThis().PlayBGMusic(MUSIC_BG.Background_Login);
		//检测SMARTFOX是否存在
		IntialSmartFoxNetWork();
		//检测玩家数据是否存在
		IntialPlayerData();
		
		LoadNameAndPassWord();
	}
	
	
	private	void LoadNameAndPassWord()
	{
        
		string strFilePath = Application.persistentDataPath + "/NAndP";
		System.IO.FileInfo file = new System.IO.FileInfo(strFilePath);
		
		if(file.Exists)
		{
			string str = System.IO.File.ReadAllText(strFilePath);
			// A file written by SaveNameAndPassWord holds "name;", which splits into the name and
			// an empty string, so the password label is set empty.
			string[] res = str.Split(';');
			m_LableUserName.GetComponent<UILabel>().text = res[0];
			m_LableUserPassword.GetComponent<UILabel>().text = res[1];
		}
	}
	
	private	void SaveNameAndPassWord()
	{
		string strFilePath = Application.persistentDataPath + "/NAndP";
		// Only the user name and a trailing ';' are written, replacing any earlier file contents.
		string str = m_LableUserName.GetComponent<UILabel>().text + ";";
		System.IO.File.WriteAllText(strFilePath,str);
	}
	
	
	//初始化SmartFox网络对象
	private void	IntialSmartFoxNetWork()
	{
		// Reset on every Start, before the early return, so the hall mode is cleared even when the
		// network object is already cached.
		HallManager.i_HallGameMode = 0;
		if(m_SmartFoxNetWork != null)
			return;
			
		// Reuses an existing SmartFoxNetWork object in the scene, otherwise instantiates the
		// prefab from Resources.
		GameObject	objSmartfox = GameObject.Find("SmartFoxNetWork");
		if(objSmartfox == null)
		{
			objSmartfox = Instantiate(Resources.Load("Prefabs/Base/SmartFoxNetWork")) as GameObject;
		}		
		m_SmartFoxNetWork = objSmartfox.GetComponent<cls_SmartFoxNetwork>();
	}
	//初始化玩家数据
	private	void IntialPlayerData()
	{
		if(m_playerData != null)
			return ;
		
		// Searches for the name Unity gives an instantiated PlayerData prefab, so a copy created
		// below on an earlier visit is found and reused.
		GameObject objPlayerData = GameObject.Find("PlayerData(Clone)");
		if(objPlayerData == null)
		{
			objPlayerData = Instantiate(Resources.Load("Prefabs/Base/PlayerData")) as GameObject;
		}		
		m_playerData = objPlayerData.GetComponent<cls_PlayerData>();
	}
	
	void CallbackLogin()
	{
		// If asset loading is not finished, the call does nothing at all, not even the sound.
		if(AssetLoadManager.GetThis().b_LoginLoadDone)
		{
			GlobalController.GetThis().PlayUICommonSoundSure();
            print("CallbackLogin");
            // The name is saved before the connect request is sent.
            SaveNameAndPassWord();

            m_SmartFoxNetWork.SendMessageConnect(m_LableUserName.GetComponent<UILabel>().text,m_LableUserPassword.GetComponent<UILabel>().text);
		}
	}
}
