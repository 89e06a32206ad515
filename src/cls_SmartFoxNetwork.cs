/*
 * Keeps one persistent SmartFox client connection for the game: most game requests become a
 * module/action string list sent through SendMessage, and incoming packets come back through a
 * locked queue. The connection and extension callbacks only append PlatFormMsg items to
 * socketMessageAL. FixedUpdate drains that queue, and AnalyzeMessage dispatches on module, then
 * action, to UI, player data and level objects. Connecting and logging in are separate steps: the
 * connect outcome is queued as 6/1, which then calls SendMessageLogin with the credential form
 * chosen by m_Connect_Server_State. After a 100000 login result, a self-rescheduling heartbeat
 * watches the link and drops it after unanswered beats.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
public class cls_SmartFoxNetwork : MonoBehaviour {
	/// <summary>
	/// Seconds between heartbeat sends; GetNetworkDelayTime also returns it when no instance exists
	/// yet.
	/// </summary>
	private const float f_HeartHitTime = 10f;
	//=============================================
	public enum CONNECT_SERVER_STATE {
		Connect_Login,
		Connect_Regist,
		Connect_ForgetPassWord,
		Connect_GuestLogin
	}

	/// <summary>
	/// Set from the server's 6/604 packet (p == 1). While true, SendMessage collapses each outgoing
	/// parameter list into one shifted string, and OnExtensionResponse shifts the payload field
	/// back before queuing it.
	/// </summary>
	public bool isEncryption = false;
	
	/// <summary>
	/// Overridden by the contents of ip.ini in LoadIP. It is also part of the guest credential file
	/// name, so each server host keeps its own stored account.
	/// </summary>
	public string serverName = "203.0.113.17";		// 游戏服ip
	
	/// <summary>
	/// Host for the HTTP downloads of the shop, game config and mission files, all on port 10001.
	/// </summary>
	public string shopListServerName = "203.0.113.17";		// 商店文件ip
	
	public int serverPort = 9000;
	
	/// <summary>
	/// Zone name passed to every smartFox.Login call in SendMessageLogin.
	/// </summary>
	private string zone = "Z";		// smartfox房间管理列表名
	
	private SmartFoxClientAPI.SmartFoxClient smartFox;
	
	public bool isShowLog = false;  //是否显示log
	
	public bool isShowIP = false;	// ip是否可修改

	/// <summary>
	/// True only after a 100000 login result and false again in OnDisconnect;
	/// SendMessageHeartHitInfo returns at once while it is false.
	/// </summary>
	bool isConnect = false;			// 是否连接上
	
	/// <summary>
	/// Heartbeats sent but not yet answered: each send adds one and each module 9 reply subtracts
	/// one. When it reaches 3 at send time, the connection is dropped.
	/// </summary>
	int i_HeatHitCount = 0;			// 发送心跳的次数
	
	/// <summary>
	/// Credentials used by the Login state and by reconnects; login paths, account switching and
	/// server replies 606 and 601 overwrite them.
	/// </summary>
	string username= "tester@mail.example";
	
	string password= "PASSWORD_PLACEHOLDER";		// 内部测试密码
	
	string email = string.Empty;
	
	string errorMessage = string.Empty;
	
	bool isLoggedIn = false;
	
	bool isSuccess = false;
	
	private string loginErrorMessage = string.Empty;

	/// <summary>
	/// Room chat lines filled by OnPublicMessage and cleared by OnJoinRoom; both touch it only
	/// under messagesLocker.
	/// </summary>
	ArrayList messages = new ArrayList();
	
	object messagesLocker = new object();
	
	bool roomListReceived = false;
	
	int roomSelection = -1;
	
	string[] roomStrings;

	/// <summary>
	/// Realtime of the most recent heartbeat send; a reply's delay is measured from this value.
	/// </summary>
	float f_SendHeartHitTime = 0;

	/// <summary>
	/// Last measured heartbeat round trip in seconds. It starts at 10 and is replaced on every
	/// module 9 reply.
	/// </summary>
	float f_deltaHeartHitTime = 10f;

	TalkingManager talkingManager;
	
	PlayerRoomManager roomManager;
	
	/// <summary>
	/// Singleton set in IntialSmartFox during Start; GetSmartFoxNetwork returns null before that.
	/// </summary>
	private static cls_SmartFoxNetwork m_SmartFoxNetwork;
	
	private LevelManager m_levelManager;
	
	/// <summary>
	/// Marks the next disconnect as intentional. The 6/2 handler then skips the "dropped" message
	/// box, clears the flag and may reconnect.
	/// </summary>
	bool isDisconnectByMySelf = false;
	
	/// <summary>
	/// Set by packet 6/603 and read by the next 6/2 disconnect to pick the "logged in elsewhere"
	/// message instead of the plain drop message.
	/// </summary>
	bool isLogoutAnotherPlace = false;
	
	/// <summary>
	/// When a self-initiated disconnect is processed with this set, the 6/2 handler reconnects with
	/// the stored username and password.
	/// </summary>
	bool isRelogin = false;									//是否是切换账号
	
	/// <summary>
	/// Owned props keyed by propId. It is rebuilt on each 1/103 reply and is null until the first
	/// one arrives; the 1/106 handler reads and edits it.
	/// </summary>
	public Hashtable m_PropHashTable;
	
	
	/// <summary>
	/// Shop version read from the cached shop file (0 when absent or unreadable), compared with the
	/// server's version in the 1/101 reply.
	/// </summary>
	private int shopVersion = 0;		// 商店版本
	
	
	/// <summary>
	/// Latest shop version reported by the server in 1/101.
	/// </summary>
	private int shopSearverVersion = 0;		// 商店服务器版本
	
	
	
	
	/// <summary>
	/// Set by SendMessageChangeAccount. OnLogout consumes it to connect again with the new
	/// credentials.
	/// </summary>
	bool isChangeAccount = false;
	
	/// <summary>
	/// Registration fields that SendMessageLogin joins with '|' when the state is Connect_Regist.
	/// </summary>
	MSG_RegistInfo registInfo;
	
	CONNECT_SERVER_STATE m_Connect_Server_State = CONNECT_SERVER_STATE.Connect_Login;
	
	/// <summary>
	/// Cycled by byte index: GetEnCodeDate adds entry i % Length to byte i, and GetOrigDate
	/// subtracts it.
	/// </summary>
	static byte[] DATA_PROTECT_KEY = new byte[] { 0x00, 0x00, 0x00, 0x00 };
	
	// 设置将要连接服务器的状态
	public void Set_Connect_Server_State(CONNECT_SERVER_STATE state) {
		m_Connect_Server_State = state;
	}
	
	// ======================================================================
	// 初始化SMARTFOX
	private void IntialSmartFox() {
		// Reuses the client stored in SmartFox.Connection by an earlier successful OnConnection,
		// so a second instance does not open a new client.
		if (SmartFox.initialized) {
			smartFox = SmartFox.Connection;
		} else {
			try {
				// If construction throws, smartFox stays null and only errorMessage records the
				// failure; later calls on smartFox would then fail.
				smartFox = new SmartFoxClientAPI.SmartFoxClient(isShowLog);
			} catch (Exception e) {
				errorMessage = e.ToString();
			}
		}
		
		// The singleton is set even when client creation failed, so GetSmartFoxNetwork never
		// returns null after Start.
		m_SmartFoxNetwork = this;
	}
	
	public static cls_SmartFoxNetwork GetSmartFoxNetwork() {
		return m_SmartFoxNetwork;
	}
	
	// 设置各个接收数据的回调方法
	private void RegisterSmartFoxCallBack()
	{
		// These are static events, so every += here needs the matching -= in
		// UnregisterSFSSceneCallbacks; registering twice would run each handler twice per event.
		SmartFoxClientAPI.SFSEvent.onConnection += OnConnection; // 注册连接服务器回调方法
		SmartFoxClientAPI.SFSEvent.onConnectionLost += OnConnectionLost;
		SmartFoxClientAPI.SFSEvent.onLogin += OnLogin;		// 注册登陆回调方法
		SmartFoxClientAPI.SFSEvent.onLogout += OnLogout;		// 注册登出回调方法
		// A second handler on onConnectionLost: OnConnectionLost only records the error text,
		// while OnDisconnect does the cleanup and queues 6/2.
		SmartFoxClientAPI.SFSEvent.onConnectionLost += OnDisconnect; 	// 注册连接别断开回调方法
		
		SmartFoxClientAPI.SFSEvent.onRoomListUpdate +=OnRoomList;
		SmartFoxClientAPI.SFSEvent.onJoinRoom += OnJoinRoom;
		SmartFoxClientAPI.SFSEvent.onPublicMessage += OnPublicMessage;

		SmartFoxClientAPI.SFSEvent.onDebugMessage += OnDebugMessage;			// 注册debug回调方法
		SmartFoxClientAPI.SFSEvent.onExtensionResponse += OnExtensionResponse;	// 注册服务器回包回调方法
	}
	
	// 取消注册所有回调方法
	private void UnregisterSFSSceneCallbacks()
	{
		SmartFoxClientAPI.SFSEvent.onConnection -= OnConnection;
		SmartFoxClientAPI.SFSEvent.onConnectionLost -= OnConnectionLost;
		SmartFoxClientAPI.SFSEvent.onLogin -= OnLogin;
		SmartFoxClientAPI.SFSEvent.onLogout -= OnLogout;
		SmartFoxClientAPI.SFSEvent.onConnectionLost -= OnDisconnect;
		
		SmartFoxClientAPI.SFSEvent.onRoomListUpdate -=OnRoomList;
		SmartFoxClientAPI.SFSEvent.onJoinRoom -= OnJoinRoom;
		SmartFoxClientAPI.SFSEvent.onPublicMessage -= OnPublicMessage;

		SmartFoxClientAPI.SFSEvent.onDebugMessage -= OnDebugMessage;
		SmartFoxClientAPI.SFSEvent.onExtensionResponse -= OnExtensionResponse;
	}
	// 登陆成功回调方法
	void OnLogin(bool success, string name, string error)
	{
		// Only flips isLoggedIn or records the error; the game's detailed login result is handled
		// when packet 6/601 is processed.
		Debug.Log("On Login callback got: " + success+" : "+error+" : "+name);
		if (success)
		{
			isLoggedIn = true;
		}
		else
		{
			loginErrorMessage = error;
			Debug.Log("Login error: " + error);
		}
	}
	
	// 登出回调
	void OnLogout()
	{
		Debug.Log("OnLogout");
		
		isLoggedIn = false;
		roomListReceived = false;
		
		// An account switch started by SendMessageChangeAccount completes here: after logout, the
		// stored new credentials are used to connect and log in again.
		if(isChangeAccount){
			isChangeAccount = false;
			
			GetSmartFoxNetwork().SendMessageConnect(username, password);	
		}
	}
	
	// 建立socket连接成功回调
	 void OnConnection(bool success, string error)
	{
		Debug.Log("On Connection callback got: " + success +" (error : <"+error+">)");
		
		// The outcome is serialized and queued as 6/1 instead of acted on here, so
		// SendMessageLogin or the failure message box runs inside FixedUpdate.
		MSG_ConnectInfo m_connectInfo = new MSG_ConnectInfo();
		if (success)
		{
			// Stores the client in the static SmartFox holder, which IntialSmartFox checks to
			// reuse the connection.
			SmartFox.Connection = smartFox;
			isSuccess = true;
			
			m_connectInfo.is_ConnectSuccess = true;
			
		} else {
			m_connectInfo.is_ConnectSuccess = false;
			errorMessage = error;
		}
		
		PlatFormMsg platmsg = new PlatFormMsg("6","1",JsonFx.Json.JsonWriter.Serialize(m_connectInfo));
		lock(socketmessagesLocker){
			socketMessageAL.Add(platmsg);
		}
	}
	
	// 开始连接后，掉线
	void OnConnectionLost() {
		Debug.Log ("OnConnectionLost");
		errorMessage = "Connection lost / no connection to server";
	}

	// 掉线后处理
	 void OnDisconnect() { 
		// Clears connection state. The callbacks are unregistered and the 6/2 entry is queued so
		// the main loop can show a message or reconnect.
		isConnect = false;
		Debug.Log("OnDisconnect");
		
		isLoggedIn = false;
		roomListReceived = false;
		
		// The 6/2 handler calls RegisterSmartFoxCallBack again, which keeps exactly one
		// subscription per event across disconnects.
		UnregisterSFSSceneCallbacks();
		
		
		PlatFormMsg platmsg = new PlatFormMsg("6","2",string.Empty);
		lock(socketmessagesLocker){
			socketMessageAL.Add(platmsg);
		}
	}
	// -------房间相关--------
	// 进入房间回调
	 void OnJoinRoom(SmartFoxClientAPI.Data.Room room)
	{
		Debug.Log("Room " + room.GetName() + " joined successfully");
		lock (messagesLocker)
		{
			// A newly joined room starts with an empty chat buffer.
			messages.Clear();
		}
		
	}
	
	// debug回调
	public void OnDebugMessage(string message) {
		Debug.Log("[SFS DEBUG] " + message);
	}
	
	// 打印房间列表方法
	 void OnRoomList(Hashtable roomList)
	{
		try {
			List<string> strings = new List<string>();
			
			// Room ids are cast to int by foreach, so every key in the table must be an int or the
			// catch below logs the cast error.
			foreach (int rId in roomList.Keys)
			{
				SmartFoxClientAPI.Data.Room room = (SmartFoxClientAPI.Data.Room)roomList[rId];
				// Private rooms are left out of roomStrings.
				if (room.IsPrivate()) {
					continue;
				}
				Debug.Log("Room id: " + rId + " has name: " + room.GetName());
				strings.Add(room.GetName());
			}
			roomListReceived = true;
			
			roomStrings = strings.ToArray();
			
			// With no active room, the client joins the room named "The Hall" as soon as a room
			// list arrives.
			if (smartFox.GetActiveRoom() == null) {
				smartFox.JoinRoom("The Hall");
			}
		} catch (Exception ex) {
			Debug.Log("Room list error: "+ex.Message+" "+ex.StackTrace);
		}
	}
	
	// 公聊
	 void OnPublicMessage(string message, SmartFoxClientAPI.Data.User sender, int roomId)
	{
		lock (messagesLocker)
		{
			messages.Add(sender.GetName() + " said " + message);
		}
		
		Debug.Log("User " + sender.GetName() + " said: " + message);
	}
	
	// 数据包回调
	 void OnExtensionResponse(object data, string type) {
		// Packets are '%'-separated: field 0 is the module, field 1 is not used, field 2 is the
		// action and field 3 the payload. Example: "8%x%802%{json}" queues module "8", action
		// "802" with the JSON. Fewer than four fields makes the indexing throw.
		string temp = (string)data;
		string[] msg = temp.Split(new char[]{'%'});
		
		// Only the payload field is reversed; module and action are read as sent.
		if(isEncryption){
			msg[3] = GetOrigDate(msg[3]);
		}
		
		PlatFormMsg platmsg = new PlatFormMsg(msg[0],msg[2],msg[3]);
		
		lock(socketmessagesLocker){
			socketMessageAL.Add(platmsg);
		}
	}
	
	// 发送时对数据加密
	private string GetEnCodeDate(string data) {
		// Adds the key byte to each UTF-8 byte with byte wraparound (for example 250 + 10 gives
		// 4), then decodes the result back to a string with UTF-8.
		string ret = string.Empty;
		
		byte[] temp = System.Text.Encoding.UTF8.GetBytes(data);
		for (int i = 0 ; i < temp.Length;++i) {
			temp[i] += DATA_PROTECT_KEY[i%DATA_PROTECT_KEY.Length];
		}
		
		System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding();
		ret = enc.GetString(temp);
		
		return ret;
	}
	
	// 数据包解密
	private string GetOrigDate(string data) {
		
		// Inverse of GetEnCodeDate: subtracts the same key byte at each index, with wraparound
		// below zero.
		string ret = string.Empty;

		byte[] temp = System.Text.Encoding.UTF8.GetBytes(data);
		
		for (int i = 0 ; i < temp.Length;++i) {
			temp[i] -= DATA_PROTECT_KEY[i%DATA_PROTECT_KEY.Length];
		}

        System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding();
        ret = enc.GetString(temp);
		
		return ret;
	}
	
	// 数据加密包装方法
	private ICollection EncodeData( ICollection param) {
		
		// Casts to ArrayList and edits it in place, so the caller's list ends up holding one
		// joined string. Example: ["1","101","3","0","0"] becomes the single item "1%101%3%0%0%"
		// before the byte shift.
		ArrayList testList = (ArrayList)param;
		
		string temp = string.Empty;
		
		foreach (string s in testList) {
			temp += s + "%";
		}
		
		temp = GetEnCodeDate(temp);
		
		testList.Clear();
		testList.Add(temp);
	
		return testList;
	}
	// 记录聊天盘管理组件的引用
	public void SetTalkingManager(TalkingManager tm) {
		talkingManager = tm;
	}
	
	// 对外socket发送消息方法
	public void SendMessage(string xtName, string cmd, ICollection paramObj, string type) {
		
		// Every SendMessage* wrapper goes through here, so encryption applies to all of them once
		// 6/604 enables it.
		if(isEncryption){
			paramObj = EncodeData(paramObj);
		}
		
		smartFox.SendXtMessage(xtName, cmd, paramObj, type);
	}
	
	// 获取smartfox对象
	public SmartFoxClientAPI.SmartFoxClient GetSmartFox() {
		return smartFox;
	}
	
	#region 场景物体 访问方法
	//根据关卡名加入一个房间
	public void SendMessageRequestJoinRoomByLevelName(string s_LevelName, int playerCount){
		ArrayList al = new ArrayList();
		al.Add(s_LevelName);
		al.Add(playerCount.ToString());
		
		// PackageSendMSG puts module "7" and action "701" ahead of the level name and player
		// count. The reply is handled as 7/701.
		SendMessage("F", "R",PackageSendMSG(new PlatFormMsg("7","701",al)),"str");
		
	}
	//请求换座位
	public void SendMessageRequestChangeStation(int posID){
		ArrayList al = new ArrayList();
		al.Add(posID.ToString());
		SendMessage("F", "R",PackageSendMSG(new PlatFormMsg("7","715",al)),"str");
	}
	
	//直接加入某个房间
	public void SendMessageRequestJoinRoomByRoomName(string roomName){
		ArrayList al = new ArrayList();
		al.Add(roomName);
		
		SendMessage("F", "R",PackageSendMSG(new PlatFormMsg("7","711",al)),"str");
	}
	
	//通过玩家账户名查找一个玩家的信息
	public void SendMessageGetPlayerRoomIDByAccount(string account){
		ArrayList al = new ArrayList();
		al.Add(account);
		// The reply comes back as 3/306, which joins the found player's room.
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("3","306",al)),"str");
	}
	
	

	
	// 准备
	public void SendMessageReady(){
		// A null parameter list sends only module and action.
		SendMessage("F", "R",PackageSendMSG(new PlatFormMsg("7","706",null)),"str");
	}
	//取消准备
	public void SendMessageCancelReady()
	{
		SendMessage("F","R",PackageSendMSG(new PlatFormMsg("7","708",null)),"str");
	}
	#endregion
	
	// 获得当前网络延迟
	public static float GetNetworkDelayTime()
	{
		// Returns the last heartbeat round trip, 10 seconds before any reply, or the constant when
		// no instance exists.
		float ret = f_HeartHitTime;
		if(GetSmartFoxNetwork() != null)
			ret = GetSmartFoxNetwork().f_deltaHeartHitTime;
		return ret;
	}
	
		// 下载商城列表
	// 本文件如果改变了名字需要进行处理bThreeWorld.Protocol.Data.cls_ShoppingList::filePath
	IEnumerator DownShopList(){
		
		// Downloads the shop file into the persistent data folder. This runs only when the 1/101
		// reply shows a version different from the cached one.
		WWW www = new WWW("http://" + shopListServerName + ":10001" + GlobalController.GetRealServerFileName(FileData.FileData_商店文档));
		print("下载商城......http://" + shopListServerName + ":10001" + GlobalController.GetRealServerFileName(FileData.FileData_商店文档));
		yield return www;
		
		// On failure nothing is written, and the config download below is not started.
		if(www.error != null){
			print("下载商城失败");
		}else if(www.isDone){
			// Overwrites the cached shop file, then lets the main camera's RotationCameraTest, if
			// present, refresh equipment from it.
			System.IO.File.WriteAllText(Application.persistentDataPath + FileData.FileData_商店文档, www.text);
			if( (bool)Camera.mainCamera){
				if((bool)Camera.mainCamera.GetComponent<RotationCameraTest>()){
					Camera.mainCamera.GetComponent<RotationCameraTest>().UpdateAllEquip();
				}
			}
			print("下载商城完毕");
			// Started by name, so renaming DownGameConfigList breaks this chain silently.
			this.StartCoroutine("DownGameConfigList");
		}
	}
	
	// 下载游戏配置列表
	IEnumerator DownGameConfigList(){
		// Game config download, reached only after a successful shop download.
		WWW www = new WWW("http://" + shopListServerName + ":10001/" + GlobalController.GetRealServerFileName(FileData.FileData_游戏配置文档));
		print("下载游戏配置......http://" + shopListServerName + ":10001/" + GlobalController.GetRealServerFileName(FileData.FileData_游戏配置文档));
		yield return www;
		
		if(www.error != null){
			print("下载游戏配置失败");
		}else if(www.isDone){
			System.IO.File.WriteAllText(Application.persistentDataPath + FileData.FileData_游戏配置文档, www.text);
			
			print("下载游戏配置完毕");
		}
	}
	
	// 请求商城版本
	public void SendMessageRequestShopVersion(){
		// Reads the cached shop file and sends its version, followed by two "0" fields, as 1/101.
		// Also stores the version in shopVersion for the comparison when the reply arrives.
		ArrayList al = new ArrayList();
		try{
			System.IO.FileInfo fi = new System.IO.FileInfo(Application.persistentDataPath + FileData.FileData_商店文档);
			if(fi.Exists){
				string json = System.IO.File.ReadAllText(Application.persistentDataPath + FileData.FileData_商店文档);
				MSG_ShoppingList m_shopList = JsonFx.Json.JsonReader.Deserialize<MSG_ShoppingList>(json);
				
				// An unparseable or empty file counts as version 0, which forces a download unless
				// the server also reports 0.
				if(m_shopList == null){
					m_shopList = new MSG_ShoppingList();
					m_shopList.shopVersion = shopVersion = 0;
				}else{
					shopVersion = m_shopList.shopVersion;
				}
				
				al.Add(m_shopList.shopVersion.ToString());
			}else{
				shopVersion = 0;
				al.Add("0");
			}
			al.Add("0");
			al.Add("0");
			SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("1","101",al)),"str");
		}catch(Exception e){
			print(e);
		}
	}
	
	//请求自己的道具
	public void SendMessageRequestMyProp(){
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("1","103",null)),"str");
	}
	
	// 请求订单随机数
	public void SendMessageGetRandomKey(int id){
		ArrayList al = new ArrayList();
		al.Add(id.ToString());
		
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("1","111",al)),"str");
	}
	//回调成功方法
	public void SendMessagePurchaseSuccess(string id){
		// The argument is only logged. The order data comes from the cache file written by the
		// 1/111 handler.
		Debug.Log(id);
		System.IO.FileInfo fi = new System.IO.FileInfo(Application.persistentDataPath + FileData.FileData_充值缓存信息);
		if(fi.Exists){
			string buyCount = System.IO.File.ReadAllText(Application.persistentDataPath + FileData.FileData_充值缓存信息);
			RandomBuyKey buyRandomKey = JsonFx.Json.JsonReader.Deserialize<RandomBuyKey>(buyCount);
			
			// Sends MD5 of k + SECRECT_BUY_KEY + k, plus oId, as 1/112; the 1/112 reply deletes
			// the cache file.
			buyCount = cls_MD5.GetMD5(buyRandomKey.k + RandomBuyKey.SECRECT_BUY_KEY + buyRandomKey.k);
			
			ArrayList al = new ArrayList();
			al.Add(buyCount);
			al.Add(buyRandomKey.oId.ToString());
			
			SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("1","112",al)),"str");
		}else{
			Debug.LogWarning("订单不存在！！");
		}
	}
	
	// 				回调失败方法
	public void SendMessagePurchaseFaild(string error){
		// The cached order is only removed here, and the failure box is shown; nothing is sent to
		// the server.
		System.IO.FileInfo fi = new System.IO.FileInfo(Application.persistentDataPath + FileData.FileData_充值缓存信息);
		if(fi.Exists){
			string buyCount = System.IO.File.ReadAllText(Application.persistentDataPath + FileData.FileData_充值缓存信息);
			
			cls_ObjectCClass.ShowMessageBox(0, "充值失败", string.Empty, "确定", string.Empty, string.Empty, string.Empty);
			
			System.IO.File.Delete(Application.persistentDataPath + FileData.FileData_充值缓存信息);
		}else{
			Debug.LogWarning("订单不存在！！");
		}
	}
	
	//请求当前方案的装备
	public void SendMessageRequestMyEquip(int planeID){
		ArrayList equipList = new ArrayList();
		equipList.Add(planeID.ToString());
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("1","104",equipList)),"str");
	}
	
	//修改自己当前的装备组
	public void SendMessageChangeMyEquipGroup(int planeID){
		// Skipped silently when not connected.
		if(smartFox.IsConnected()){
			ArrayList equipList = new ArrayList();
			equipList.Add(planeID.ToString());
			SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("1","109",equipList)),"str");
		}
	}
	
	//发送约定的AES密钥
	public void SendMessageKey(string strkey){
		ArrayList al = new ArrayList();
		al.Add(strkey);
		// Answer to the 6/604 challenge, sent on handler "H" like the heartbeat.
		SendMessage("F", "H",PackageSendMSG(new PlatFormMsg("6","605",al)),"str");
	}
	//请求购买道具数量
	public void SendMssageCountOfPropByID(int propID){
		ArrayList al = new ArrayList();
		al.Add(propID.ToString());
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("1", "108",al)),"str");
	}
	
	//确定朋友
	public void SendMessageGetIntroduceFriendList(){
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("3", "305",null)),"str");
	}
	
	//请求好友列表
	public void SendMessageRequestFriendList(){
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("3", "301",null)),"str");
	}
	
	//增加好友
	public void SendMessageAddFriend(string account){
		ArrayList al = new ArrayList();
		al.Add(account);
		// Same 3/302 request as SendMessageAddBlackList; the second field "0" adds a friend and
		// "1" blacklists.
		al.Add("0");
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("3","302",al)),"str");
	}
	
	// 游客登录
	public void SendMessageGuestLogin(){
		// Chooses guest mode; the actual login happens now if connected, or when the queued 6/1
		// result is processed.
		Set_Connect_Server_State( CONNECT_SERVER_STATE.Connect_GuestLogin );
		if (smartFox.IsConnected()) {
			SendMessageLogin ();
		} else {
			try {
				// Connection errors are only stored in errorMessage; no message box is shown from
				// here.
				smartFox.Connect (serverName, serverPort);
			} catch (Exception e) {
				errorMessage = e.ToString();
			}
		}
	}
	
	
	//添加黑名单
	public void SendMessageAddBlackList(string account){
		ArrayList al = new ArrayList();
		al.Add(account);
		al.Add("1");
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("3","302",al)),"str");
	}

	//删除朋友
	public void SendMessageDeleteFriend(int accountID){
		ArrayList al = new ArrayList();
		al.Add(accountID.ToString());
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("3","303",al)),"str");
	}
	//搜索朋友
	public void SendMessageSearchFriend(string nickName){
		ArrayList al = new ArrayList();
		al.Add(nickName);
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("3","307",al)),"str");
	}
		
	public void SendMessageRequestLeaveRoom(){
		if(smartFox.IsConnected()){
			SendMessage("F", "R",PackageSendMSG(new PlatFormMsg("7","703",null)),"str");
		}
	}
		
	public void SendMessageGameControl(MSG_GameControl gameControl){
		ArrayList al = new ArrayList();
		// All float fields are formatted to two decimals, so 3.14159 travels as "3.14".
		al.Add(gameControl.x.ToString("0.00"));
		al.Add(gameControl.z.ToString("0.00"));
		al.Add(gameControl.v3.x.ToString("0.00"));
		al.Add(gameControl.v3.y.ToString("0.00"));
		al.Add(gameControl.v3.z.ToString("0.00"));
		al.Add(gameControl.op.ToString());
		al.Add(gameControl.t.ToString());
		al.Add(gameControl.s3.x.ToString("0.00"));
		al.Add(gameControl.s3.y.ToString("0.00"));
		al.Add(gameControl.s3.z.ToString("0.00"));
		al.Add(gameControl.ag.ToString("0.00"));
		
		string protectString = string.Empty;
		
		// The eleven fields are pre-joined into one '%'-terminated string, so the module/action
		// list carries a single parameter item.
		foreach (string s in al) {
			protectString += s + "%";
		}
		
		al.Clear();
		al.Add(protectString);
		
		SendMessage("F", "G",PackageSendMSG(new PlatFormMsg("8","802",al)),"str");
	}
	public void SendMessageCamareControl(){
		if(!smartFox.IsConnected()){
			return;
		}
		ArrayList al = new ArrayList();
		
		// Sends only the main camera's yaw, as 8/813.
		al.Add(Camera.main.transform.eulerAngles.y.ToString("0.00"));
		
		SendMessage("F", "G",PackageSendMSG(new PlatFormMsg("8","813",al)),"str");
	}
	
	//请求签到信息
	public void SendMessageGetTodayRewordInfor(){
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("4", "405",null)),"str");
	}
	
	//领取今日的奖励
	public void SendMessageGetTodayReword(){
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("4", "406",null)),"str");
	}
	
	//喇叭聊天
	public void SendMessageSpeakerChat(string msg_Base64){
		// The argument is sent as given, so the caller must already have Base64-encoded the text.
		ArrayList al = new ArrayList();
		al.Add(msg_Base64);
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("1", "107",al)),"str");
	}
	
	//世界聊天
	public void SendMessageWorldChat(string msg_Base64){
		ArrayList al = new ArrayList();
		al.Add(msg_Base64);
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("5", "501",al)),"str");
	}
	
	//私聊
	public void SendMessagePrivateChat(string account, string msg_Base64){
		ArrayList al = new ArrayList();
		al.Add(account);
		al.Add(msg_Base64);
        
        
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("5", "502",al)),"str");
	}
	
	//请求房间列表
	public void SendMessageRequestRoomList(){
		SendMessage("F", "R",PackageSendMSG(new PlatFormMsg("7","710",null)),"str");
	}
	
	//请求好友房间列表
	public void SendMessageRequestFriendRoomList(){
		SendMessage("F", "R",PackageSendMSG(new PlatFormMsg("7","717",null)),"str");
	}
	
	//创建房间
	public void SendMessageRequestCreateRoom(string levelName, int playerCount){
		ArrayList al = new ArrayList();
		al.Add(levelName);
		al.Add(playerCount.ToString());
		
		SendMessage("F", "R",PackageSendMSG(new PlatFormMsg("7","714",al)),"str");
	}
	
 	//快速加入游戏
	public void SendMessageRequestQuickGame(){
		SendMessage("F", "R",PackageSendMSG(new PlatFormMsg("7","713",null)),"str");
	}
	
	//请求房间信息
	public void SendMessageRequestGetRoomInfo(){
		SendMessage("F", "R",PackageSendMSG(new PlatFormMsg("7","707",null)),"str");
	}
	
	
	//请求游戏信息
	public void SendMessageRequestGameInfo(){
		SendMessage("F", "R",PackageSendMSG(new PlatFormMsg("8","804",null)),"str");
	}
	
	//游戏位置消息
	public void SendMessagePosition(MSG_PlayerPosion playerPosition){
		ArrayList al = new ArrayList();
		// Position goes on handler "R", while most other module 8 game messages use "G".
		al.Add(playerPosition.x.ToString("0.00"));
		al.Add(playerPosition.z.ToString("0.00"));
		SendMessage("F", "R",PackageSendMSG(new PlatFormMsg("8","805",al)),"str");
	}
	
	//请求任务列表
	public void SendMessageRequestMissionList(){
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("2","202",null)),"str");
	}
	
	//请求我的任务信息
	public void SendMessageRequestMyMissionInfo(int i_MissionType){
		ArrayList al = new ArrayList();
		al.Add(i_MissionType.ToString());
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("2", "201",al)), "str");
	}
	
	//开启章节
	public void SendMessageOpenChapter(int missionId){
		ArrayList al = new ArrayList();
		al.Add(missionId.ToString());
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("2", "208", al)), "str");
	}
	
	//接收任务
	public void SendMessageRecieveMission(int missionId){
		ArrayList al = new ArrayList();
		al.Add(missionId.ToString());
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("2", "207", al)), "str");
	}
	
	//请求领取任务奖励
	public void SendMessageRequestMissionReward(int i_MissionID){
		ArrayList al = new ArrayList();
		al.Add(i_MissionID.ToString());
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("2","203",al)),"str");
	}
	//请求显示任务气泡
	public void SendMessageShowMissionBubble(){
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("2","210",null)),"str");
	}
	
	//请求任务（成就）完成
	public void SendMessageAchievementComplete(int id){
		ArrayList al = new ArrayList();
		al.Add(id.ToString());
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("2","204",al)),"str");
	}
	
	// 下载任务列表
	IEnumerator DownLoadMissionList(){
		
		WWW www = new WWW("http://" + shopListServerName + ":10001" + GlobalController.GetRealServerFileName(FileData.FileData_任务文档));
		print("下载任务配置......http://" + shopListServerName + ":10001" + GlobalController.GetRealServerFileName(FileData.FileData_任务文档));
		yield return www;
		
		if(www.error != null){
			print("下载任务配置失败");
		}else if(www.isDone){
			System.IO.File.WriteAllText(Application.persistentDataPath + FileData.FileData_任务文档, www.text);
			print("下载任务配置完毕");
			HallMissionManager mm = HallMissionManager.GetThis();
			if(mm && mm.gameObject)
				mm.ShowMissionList();
		}
	}
	
	//使用道具
	public void SendMessageGamePlayerGetProp(int i_ID){
		ArrayList al = new ArrayList();
		al.Add(i_ID.ToString());
		SendMessage("F", "G",PackageSendMSG(new PlatFormMsg("8","812",al)),"str");
	}
	
	//冰冻水泡
	public void SendMessagePutWaterBubble(float x , float z){
		ArrayList al = new ArrayList();
		al.Add(x.ToString("0.00"));
		al.Add(z.ToString("0.00"));
		SendMessage("F", "G",PackageSendMSG(new PlatFormMsg("8","833",al)),"str");
	}
	//冰冻棋子
	public void SendMessageHitWaterBubble(int id){
		ArrayList al = new ArrayList();
		al.Add(id.ToString());
		SendMessage("F", "G",PackageSendMSG(new PlatFormMsg("8","834",al)),"str");
	}
	
	//精灵攻
	public void SendMessageSpriteAttack(MSG_FairyAttack attack){
		ArrayList al = new ArrayList();
		al.Add(attack.id.ToString());
		al.Add(attack.tid.ToString());
		al.Add(attack.x.ToString("0.00"));
		al.Add(attack.z.ToString("0.00"));
		SendMessage("F", "G",PackageSendMSG(new PlatFormMsg("8","818",al)),"str");
	}
	
	//精灵击
	public void SendMessageSpriteHit(MSG_FairyHit hit){
		ArrayList al = new ArrayList();
		al.Add(hit.id.ToString());
		al.Add(hit.tid.ToString());
		al.Add(hit.x.ToString("0.00"));
		al.Add(hit.z.ToString("0.00"));
		al.Add(hit.fx.ToString("0.00"));
		al.Add(hit.fz.ToString("0.00"));
		SendMessage("F", "G",PackageSendMSG(new PlatFormMsg("8","819",al)),"str");
	}
	
	//请求攻击抢食物
	public void SendMessageSnatchSpriteAttack(MSG_FairyAttack attack){
		ArrayList al = new ArrayList();
		al.Add(attack.id.ToString());
		al.Add(attack.tid.ToString());
		al.Add(attack.x.ToString("0.00"));
		al.Add(attack.z.ToString("0.00"));
		SendMessage("F", "G",PackageSendMSG(new PlatFormMsg("8","821",al)),"str");
	}
	
	//障碍物闪电暴击
	public void SendMessageLightningShruck(int id){
		ArrayList al = new ArrayList();
		al.Add(id.ToString());
		SendMessage("F", "G",PackageSendMSG(new PlatFormMsg("8","831",al)),"str");
	}
	
	//发送使用炸弹命令
	public void SendMassageBombAttack(float x , float z , float power){
		ArrayList al = new ArrayList();
		al.Add(x.ToString("0.00"));
		al.Add(z.ToString("0.00"));
		al.Add(power.ToString("0.00"));
		SendMessage("F", "R",PackageSendMSG(new PlatFormMsg("8","832",al)),"str");
	}
	
	// 在商城商店中使用道具
	public void SendMessageUsePropInShop(int propID){
		ArrayList al = new ArrayList();
		al.Add(propID.ToString());
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("1", "106",al)),"str");
	}
	
	// 请求动物排行榜信息
	public void SendMessageRequestRankingBeyondInfo(int  id){
		ArrayList al = new ArrayList();
		al.Add(id.ToString());
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("10", "1012" , al)), "str");
	}
	
	// 单人模式游戏结束
	public void SendMessageEndSingleMode(int level, int integral , int f_LeftTime = 0 ,int i_BeyondStep = 0){
		ArrayList al = new ArrayList();
		al.Add(level.ToString());
		al.Add(integral.ToString());
		al.Add(f_LeftTime.ToString());
		al.Add(i_BeyondStep.ToString());
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("10", "1001",al)),"str");
	}
	
	// 宝箱模式金钥匙银钥匙各掉落数量
	public void SendMessageUpdateTreasureNum(int keyGold = 0,int keySilver = 0,int keyBronze = 0){
		ArrayList al = new ArrayList();
		al.Add(keyGold.ToString());
		al.Add(keySilver.ToString());
		al.Add(keyBronze.ToString());
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("10", "1002", al)), "str");
	}
	
	// 请求打开当前宝箱
	public void SendMessageOpenTreasure(int i){
		ArrayList al = new ArrayList();
		al.Add(i.ToString());
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("10", "1005", al)), "str");
	}
	
	// 请求进入宝箱关卡
	public void SendMessageEnterTreasureLevel(){
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("10", "1003", null)), "str");
	}
	
	// 请求进入游戏关卡
	public void SendMessageEnterSingleGame(int i){
		ArrayList al = new ArrayList();
		al.Add(i.ToString());
		SendMessage ("F", "P", PackageSendMSG (new PlatFormMsg ("10", "1004", al)), "str");
	}
	
	//请求解锁活动
	public void SendMessageUnlockLevel(int i){
		ArrayList al = new ArrayList();
		al.Add(i.ToString());
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("10", "1006", al)), "str");
	}
	
	//  请求排行榜列表
	public void SendMessageRequestLeaderboards(int id){
		ArrayList al = new ArrayList();
		al.Add(id.ToString());
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("11", "1101", al)), "str");
	}
	//修改用户头像
	public void SendMessageChangeMyHead(int headID){
		ArrayList al = new ArrayList();
		al.Add(headID.ToString());
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("4", "410",al)),"str");
	}
	
	//修改邮箱
	public void SendMessageChangeMyEmail(string email){
		ArrayList al = new ArrayList();
		al.Add(email);
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("4", "413",al)),"str");
	}
	//修改昵称
	public void SendMessageChangeNickName(string nickname){
		ArrayList al = new ArrayList();
		al.Add(nickname);
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("4", "412",al)),"str");
	}
	//修改密码
	public void SendMessageChangePassWord(string oldPw , string newPw){
		ArrayList al = new ArrayList();
		al.Add(oldPw);
		al.Add(newPw);
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("4", "411",al)),"str");
	}
	//踢足球中足球同步
	public void SendMessageFootballSync(FootballSync data){
		ArrayList al = new ArrayList();
		al.Add(data.id.ToString());
		al.Add(data.x.ToString("0.00"));
		al.Add(data.z.ToString("0.00"));
		al.Add(data.fx.ToString("0.00"));
		al.Add(data.fz.ToString("0.00"));
		
		SendMessage("F", "R", PackageSendMSG(new PlatFormMsg("8","827",al)),"str");
	}
	//踢足球进球
	public void SendMessageFootballGoal(int id, int t){
		ArrayList al = new ArrayList();
		al.Add(id.ToString());
		al.Add(t.ToString());
		
		SendMessage("F", "R", PackageSendMSG(new PlatFormMsg("8","828",al)),"str");
	}
	
	//游戏开始
	public void SendMessageFootballPlayerInGoal(int t){
		ArrayList al = new ArrayList();
		al.Add(t.ToString());
		
		SendMessage("F", "R", PackageSendMSG(new PlatFormMsg("8","829",al)),"str");
	}
	
	//请求抢食物
	public void SendMssageGetHumber(int otherID){
		ArrayList al = new ArrayList();
		al.Add(otherID.ToString());
		SendMessage("F", "G", PackageSendMSG(new PlatFormMsg("8", "820",al)),"str");
	}
	
	//请求精灵抢汉堡
	public void SendMessageUpdateHambury(){
		SendMessage("F", "G", PackageSendMSG(new PlatFormMsg("8", "825",null)),"str");
	}
	
	//玩家死亡
	public void SendMessagePlayerDead(){
		SendMessage("F", "G", PackageSendMSG(new PlatFormMsg("8", "826",null)),"str");
	}
	
	//购买背包步骤
	public void SendMessageBuyItemsFromMyBody(List<int> equiplist){
		ArrayList al = new ArrayList();
		// One string item per equipment id, in list order.
		foreach(int i in equiplist){
			al.Add(i.ToString());
		}
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("1", "110" ,al)), "str");
	}
	
	//购买商城商店物品
	public void SendMessageBuyItemsInShop(int id , int count){
		ArrayList al = new ArrayList();
		al.Add(id.ToString());
		al.Add(count.ToString());
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("1", "102" ,al)), "str");
	}
	
	//请求增加或减少金币
	public void SendMessageChangeGold(int i){
		ArrayList al = new ArrayList();
		al.Add(i.ToString());
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("4", "403",al)),"str");
	}
	
	//请求增加或减少经验
	public void SendMessageChangeExp(int i){
		ArrayList al = new ArrayList();
		al.Add(i.ToString());
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("4", "404",al)),"str");
	}
	
	//请求完成一个关卡
	public void SendMessageLevelCompelete(int level , int starNum){
		ArrayList al = new ArrayList();
		al.Add(level.ToString());
		al.Add(starNum.ToString());
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("4", "407",al)),"str");
	}
	
	//意见反馈
	public void SendMessageFeedBack(string strTitle , string strContent){
		ArrayList al = new ArrayList();
		al.Add(strTitle);
		al.Add(strContent);
		SendMessage("F", "P", PackageSendMSG(new PlatFormMsg("4", "417",al)),"str");
	}
	
	//发送被封号玩家的ID
	public void SendMessageClosedPlayerID(int i){
		ArrayList al = new ArrayList();
		al.Add(i.ToString());
		SendMessage("F", "G", PackageSendMSG(new PlatFormMsg("8", "823", al)), "str");
	}
	
	//原地复活
	public void SendMessageReBorn(){
		SendMessage("F", "G", PackageSendMSG(new PlatFormMsg("8", "835", null)), "str");
	}
	
	//快速复活
	public void SendMessageQuickReBorn(){
		SendMessage("F", "G", PackageSendMSG(new PlatFormMsg("8", "836", null)), "str");
	}
	
	//丢掉物品
	public void SendMessageDroppingFood(int i){
		ArrayList al = new ArrayList();
		al.Add(i.ToString());
		SendMessage("F", "G", PackageSendMSG(new PlatFormMsg("8", "811", al)), "str");
	}
	
	// 传送带发送自己的目标
	public void SendMessageTravers(Vector3 target){
		ArrayList al = new ArrayList();
		al.Add(target.x.ToString("0.0"));
		al.Add(target.y.ToString("0.0"));
		al.Add(target.z.ToString("0.0"));
		SendMessage("F", "G", PackageSendMSG(new PlatFormMsg("8", "837", al)), "str");
	}
	
	// 修改自己装备
	public void SendMessageUpdateMyEquip(MSG_MyEquipment myEquip){
		if(myEquip == null)
			return;
		ArrayList al = new ArrayList();
		// Equipment ids first, plan id last. Example: equips {3, 7} with planId 1 sends
		// "3","7","1".
		for(int i = 0 , j = myEquip.equips.Length ; i < j ; ++ i){
			al.Add(myEquip.equips[i].ToString());
		}
		al.Add(myEquip.planId.ToString());
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("1","105",al)),"str");
	}
	
	/// <summary>
	/// Builds the outgoing list as [module, action, params...]. Every SendMessage* wrapper uses it.
	/// </summary>
	private System.Collections.ICollection PackageSendMSG(PlatFormMsg platmsg)
	{
		ArrayList list = new ArrayList();
		list.Add(platmsg.module.ToString());
		list.Add(platmsg.action.ToString());
		if (platmsg.obj!=null)
		{
			// obj must be an ArrayList here; incoming messages reuse obj for a string payload
			// instead.
			list.AddRange((ArrayList)platmsg.obj);
		}
		return list;
	}
	
	
	// 设置关卡逻辑管理的引用
	public void SetLevelManager(LevelManager levelManager) {
		m_levelManager = levelManager;
	}
	
	public LevelManager GetLevelManager() {
		return m_levelManager;
	}
	
	//切换账号
	public void SendMessageChangeAccount(string username , string password){
		
		// The flag is consumed in OnLogout, which reconnects with these credentials once the
		// logout arrives.
		isChangeAccount = true;
		
		this.username = username;
		this.password = password;
		
		ArrayList al = new ArrayList();
		al.Add(username);
		al.Add(password);

        SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("4", "416",al)),"str");
	}
	
	// 发送连接请求
	public void SendMessageConnect(string username , string password) {
		// Always resets to the Login form. When already connected it logs in now; otherwise
		// SendMessageLogin runs when the 6/1 connect result is processed.
		Set_Connect_Server_State( CONNECT_SERVER_STATE.Connect_Login );
		this.username = username;
		this.password = password;
		if (smartFox.IsConnected()) {
			SendMessageLogin();
		} else {
			try {
				smartFox.Connect(serverName, serverPort);
			} catch (Exception e) {
				errorMessage = e.ToString();
			}
		}
	}
	
	// 返回login界面
	public void ReturnToLogin(){
		// Removes the talking UI object before loading the Login scene; this object itself
		// survives the load through DontDestroyOnLoad.
		GameObject talking = GameObject.Find("UI_talking");
		if(talking != null){
			Destroy(talking);
		}
		Application.LoadLevel("Login");
	}
	
	// 发送登出请求
	public void SendMessageLogout(){
		// Triggers OnLogout once the server confirms.
		smartFox.Logout();
	}
	
	// 发送换号档请求
	public void SendRenew(string str_Account ,string str_Password){
		// Stores new credentials and disconnects on purpose. The 6/2 handler sees both flags and
		// reconnects with these credentials.
		username = str_Account;
		password = str_Password;
		m_Connect_Server_State = CONNECT_SERVER_STATE.Connect_Login;
		isDisconnectByMySelf = true;
        //是否是切换账号
		isRelogin = true;
		smartFox.Disconnect();
	}
	
	// 从中青宝进入游戏
	public void SoltatoLogin(string name , string pw){
		
		Debug.Log("SoltatoLogin");
		
		this.username = name;
		this.password = pw;
		// Shows the waiting alert, then logs in by the guest path, which for the platform case in
		// SendMessageLogin uses these stored credentials.
		cls_ObjectCClass.ShowWaitingAlart();
		SendMessageGuestLogin();
	}
	
	// 发送登录请求
	private void SendMessageLogin() {
	  	
		Debug.Log(zone + "    " + username);
		
		string temp = string.Empty;
		
		// Only the Regist branch reads registInfo; the other branches use username and password,
		// or credentials from the guest file.
		switch(m_Connect_Server_State){
		case CONNECT_SERVER_STATE.Connect_Login:
			smartFox.Login(zone, username, password);
			break;
		case CONNECT_SERVER_STATE.Connect_Regist:
			// Registration fields travel in the user name slot, joined by '|':
			// account|password|email|nickname|gender|headID.
			temp = registInfo.str_Account + "|" + registInfo.str_Password + "|" + registInfo.str_Email + "|" + registInfo.str_NickName
						+ "|" + registInfo.gender.ToString() + "|" + registInfo.headID.ToString();
			// The password slot carries MD5 applied three times to that same joined string.
			smartFox.Login(zone, temp, cls_MD5.GetMD5(cls_MD5.GetMD5(cls_MD5.GetMD5(temp))));
			break;
		case CONNECT_SERVER_STATE.Connect_ForgetPassWord:
			// Password slot is MD5 of the username followed by "forgetpassword".
			smartFox.Login(zone, username , cls_MD5.GetMD5(username + "forgetpassword"));
			break;
		case CONNECT_SERVER_STATE.Connect_GuestLogin:
			
            // On this platform, login uses the stored credentials with a fixed suffix and returns
            // before the guest file is read.
            switch (GlobalController.GetThis().serverPlatform)
            {
                case enum_LoginServerPlatform.服务器平台_dalderix:
                    smartFox.Login(zone, username, password + "|cyletia");
                    return;
                default:
                    break;
            }
			
			
			// 获取区域自动注册文件
			System.IO.FileInfo fi = new System.IO.FileInfo(Application.persistentDataPath + FileData.FileData_游客文档 + serverName + ".ini");
			if(fi.Exists){
				temp = System.IO.File.ReadAllText(Application.persistentDataPath + FileData.FileData_游客文档 + serverName + ".ini");
				// A stored guest account is treated as a normal account from here on.
				m_Connect_Server_State = CONNECT_SERVER_STATE.Connect_Login;
				AutoRegister autoRegister = JsonFx.Json.JsonReader.Deserialize<AutoRegister>(temp);
				username = autoRegister.ac;
				password = autoRegister.pwd;
				smartFox.Login(zone, autoRegister.ac, autoRegister.pwd);
			}else{
				// Integer Random.Range excludes the upper bound, so the name is a seven-digit
				// number from 1000000 to 9999999, with the double MD5 of it as the password. The
				// server's 6/606 reply then supplies the real account.
				temp = UnityEngine.Random.Range(1000000,10000000).ToString();
				string otemp =  cls_MD5.GetMD5(cls_MD5.GetMD5(temp));
				smartFox.Login(zone, temp, otemp);	
			}
			break;
		}
		

	}
	
	// 发送注册请求
	public void SendMessageRegist(string username , string password , string email) {
		// State and registInfo are set before Connect, so the Regist branch of SendMessageLogin
		// sees them when 6/1 is processed. Nickname, gender and headID are left at their defaults.
		Set_Connect_Server_State( CONNECT_SERVER_STATE.Connect_Regist );
		registInfo = new MSG_RegistInfo { str_Account = username, str_Password = password, str_Email = email };
		try {
			smartFox.Connect(serverName, serverPort);
		} catch (Exception e) {
			errorMessage = e.ToString();
		}
		// Assigned after Connect; the Regist login does not read these fields.
		this.username = username;
		this.password = password;
		this.email = email;
	}
	
    //切换账号
	// 发送换号档请求
	public void ReLogin(){
        // Same as SendRenew, but it keeps the current credentials and state for the reconnect.
        isDisconnectByMySelf = true;
        //是否是切换账号
		isRelogin = true;
		smartFox.Disconnect();
	}
	
	
	
	//发送注册信息
	public void SendMessageRegistEX(MSG_RegistInfo info){
		// Registers over the existing connection as 4/414 with the same '|'-joined string. The
		// reply is handled with 4/416.
		registInfo = info;
		
		username = info.str_Account;
		password = info.str_Password;
		
		ArrayList al = new ArrayList();
		string temp = registInfo.str_Account + "|" + registInfo.str_Password + "|" + registInfo.str_Email + "|" + registInfo.str_NickName
						+ "|" + registInfo.gender.ToString() + "|" + registInfo.headID.ToString();
        
		al.Add(temp);
		
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("4", "414",al)),"str");
	}
	
	// 忘记密码
	public void SendMesssageForgetPassword(string username) {

		ArrayList al = new ArrayList();
		al.Add(username);
		
		SendMessage("F", "P",PackageSendMSG(new PlatFormMsg("4", "415",al)),"str");
	}
	
	/// <summary>
	/// Queue of received packets and connection events. Callbacks append under
	/// socketmessagesLocker, and FixedUpdate removes them in arrival order.
	/// </summary>
	ArrayList socketMessageAL = new ArrayList();
	
	object socketmessagesLocker = new object();
	
	// 发送心跳信息
	public void SendMessageHeartHitInfo() {
		// Runs by Invoke every f_HeartHitTime seconds and reschedules itself only while it keeps
		// sending.
		if(!isConnect)
			return;
		print("发送心跳信息" + (i_HeatHitCount+1));
		f_SendHeartHitTime = Time.realtimeSinceStartup;
		// Trace with no replies: sends at counts 0, 1 and 2 raise it to 3, and the fourth call
		// takes the else branch, about 30 seconds after the first send. Any reply in between
		// lowers the count and keeps the cycle going.
		if(i_HeatHitCount < 3){	
			SendMessage("F", "H",PackageSendMSG(new PlatFormMsg("9","901",null)),"str");
			i_HeatHitCount++;
			this.Invoke("SendMessageHeartHitInfo", f_HeartHitTime);
		}else{
			Debug.Log("心跳掉线");
			// Nothing is rescheduled from here; the next 100000 login restarts the heartbeat.
			i_HeatHitCount = 0;
			// A live socket is closed so the library raises onConnectionLost. Otherwise
			// OnDisconnect is called directly, so the same cleanup and 6/2 message happen either
			// way.
			if(smartFox.IsConnected())
			{
				smartFox.Disconnect();
			}else{
				OnDisconnect();	
			}
		}
	}
	
	void OnApplicationQuit() {
		// Closes the socket when the application exits.
		smartFox.Disconnect();
	}
	
	// 断开连接
	public void Disconnect() {
		if(smartFox.IsConnected()){
			smartFox.Disconnect();	// 限制只有没有掉线的情况下才调用以免通知服务器掉线
		}
	}
	
	void Start () {
		print (Application.persistentDataPath + FileData.FileData_商店文档);
		// Strips "(Clone)" so the object's name is the same whether it was instantiated or placed
		// in the scene.
		this.name = this.name.Replace("(Clone)" , string.Empty);
		
		// The object persists across scene loads, so one connection and one queue serve every
		// scene.
		DontDestroyOnLoad(this.gameObject);
		IntialSmartFox();
		// Must follow IntialSmartFox, so the handlers are attached before any connect request.
		RegisterSmartFoxCallBack();
		// Runs before any connect, so a saved ip.ini host replaces the default serverName.
		LoadIP();
		
		CheckShowSoltatoLogin();
	}
	
	public bool CheckShowSoltatoLogin()
	{
		bool ret = false;
		// Only the platform case starts the platform's own login; ret stays false otherwise.
		switch(GlobalController.GetThis().serverPlatform){
		case enum_LoginServerPlatform.服务器平台_dalderix:
			SoltatoPlatform.Soltato_Login ();
			ret = true;
			break;
		}
		return ret;
	}
	
	void OnGUI() {
		// Debug editor for both hosts, shown only when isShowIP is set.
		if(!isShowIP)
			return;
		serverName = GUI.TextArea(new Rect(300, 30, 100, 30), serverName);
		shopListServerName = GUI.TextArea(new Rect(300, 70, 100, 30), shopListServerName);
		if(GUI.Button(new Rect(420, 30, 100, 30), "saveIP")){
			// Only serverName is saved; an edited shop host is lost on restart.
			System.IO.File.WriteAllText(Application.persistentDataPath + "/ip.ini", serverName);
		}
	}
	
	private void LoadIP(){
		System.IO.FileInfo fi = new System.IO.FileInfo(Application.persistentDataPath + "/ip.ini");
		// The first run writes the default host to ip.ini, and later runs read it back.
		if(fi.Exists){
			serverName = System.IO.File.ReadAllText(Application.persistentDataPath + "/ip.ini");
		}else{
			System.IO.File.WriteAllText(Application.persistentDataPath + "/ip.ini" , serverName);
		}
	}
	
	void FixedUpdate() {
		// The Count check is done outside the lock only to skip locking on empty frames; removal
		// happens under the lock.
		if(socketMessageAL != null && socketMessageAL.Count > 0){
			lock(socketmessagesLocker){
				// 循环读取还未处理的消息
				int pendingCount = socketMessageAL.Count;
				// The loop is capped at the count seen on entry, so an entry added while draining
				// waits until the next FixedUpdate.
				for(int n = 0 ; n < pendingCount && socketMessageAL.Count > 0 ; ++ n){
					PlatFormMsg platMsg = (PlatFormMsg)socketMessageAL[0];
					try{
						AnalyzeMessage(platMsg);
					}catch(Exception e){
						Debug.LogError(e.ToString ());
					}finally{
						// Removed even when the handler throws, so a bad packet is logged once
						// instead of failing on every frame.
						socketMessageAL.RemoveAt(0);
					}
				}
			}
		}
	}
	
	// 解析数据包协议
	private void AnalyzeMessage(PlatFormMsg platMsg)
	{
		// Incoming obj is the payload string; each case deserializes it with JsonFx into the type
		// that action expects.
		if(isShowLog)
			Debug.Log("mainID:" + platMsg.module + "     secondID:" + platMsg.action + "    data:" + (string)platMsg.obj);
		switch (platMsg.module)
		{
			case "6":
				switch (platMsg.action)
				{
				//连接服务器
					case "1":
						// Connect succeeded: log in with the form in m_Connect_Server_State. On
						// failure, the connect timeout and waiting alert are cleared before the
						// message box.
						MSG_ConnectInfo m_connectInfo = JsonFx.Json.JsonReader.Deserialize<MSG_ConnectInfo>((string)platMsg.obj);
						if(m_connectInfo.is_ConnectSuccess) {
							SendMessageLogin();
						}else {
							this.CancelInvoke("ConnectTimeOut");
							cls_ObjectCClass.DestroyWaittingAlart();
							cls_ObjectCClass.ShowMessageBox(1 , string.Empty , "连接服务器失败" , "确定" , string.Empty , string.Empty , string.Empty);
						}
						break;
					//远端登出
					case "603":
						// Only raises the flag; the message appears when the following 6/2
						// disconnect is processed.
						isLogoutAnotherPlace = true;
						break;
					//被动登出
					case "2":
						// Restores the callbacks that OnDisconnect removed, before any reconnect
						// below uses them.
						RegisterSmartFoxCallBack();
						// An unexpected drop shows one of two messages whose button runs
						// ReturnToLogin on the object named SmartFoxNetWork.
						if(!isDisconnectByMySelf){
							if(isLogoutAnotherPlace){
								isLogoutAnotherPlace = false;
								cls_ObjectCClass.ShowMessageBox(1 , string.Empty , "你的帐号在其它地方登录，所以你被踢下线了！" , "确定" , string.Empty , "SmartFoxNetWork" , "ReturnToLogin");
							}else{
								cls_ObjectCClass.ShowMessageBox(1 , string.Empty , "一个坏消息：你掉线了！一个好消息：你可以重新登陆！" , "确定" , string.Empty , "SmartFoxNetWork" , "ReturnToLogin");
							}
						}else{
							isDisconnectByMySelf = false;
							//是否是短线重连
							if(isRelogin){
								isRelogin = false;
								Set_Connect_Server_State(CONNECT_SERVER_STATE.Connect_Login);
								SendMessageConnect(username , password);
							}
						}
						break;
					//对AES密钥的随机数进行MD5加密
					case "604":
						// Answers the key challenge with MD5 of rKey + SECRECT_KEY via 6/605, and
						// turns encryption on or off from p before that reply is sent.
						RandomKey randmKey = JsonFx.Json.JsonReader.Deserialize<RandomKey>((string)platMsg.obj);
						string key = cls_MD5.GetMD5(randmKey.rKey + RandomKey.SECRECT_KEY);
						isEncryption = randmKey.p == 1 ? true : false;
						SendMessageKey(key);
						break;
					//自动注册成功的包
					case "606":
						// Saves the account assigned to a guest, then logs out and logs in again
						// with it in the Login form.
						AutoRegister autoRegister = JsonFx.Json.JsonReader.Deserialize<AutoRegister>((string)platMsg.obj);
						
						username = autoRegister.ac;
						password = autoRegister.pwd;
						WriteAccountAndPassWord(username, password);
						
						Set_Connect_Server_State(CONNECT_SERVER_STATE.Connect_Login);
						// Logout is requested before the new login; both go out on the same
						// connection.
						smartFox.Logout();
						SendMessageLogin();
						break;
					// 登陆结果
						/*
						 100000	玩家登陆成功
						 100001	玩家身份验证错误
						 100002	玩家帐号已经存在
						 100003 需要二次身份验证
						 */
					case "601":
						// Only the codes listed below are handled; any other code is ignored.
						MSG_LoginResult msg =JsonFx.Json.JsonReader.Deserialize<MSG_LoginResult>((string)platMsg.obj);
						switch(msg.result){
							case 100000:
								// Success persists the credentials to the per-server file, so the
								// next guest start reads them instead of creating a new account.
								WriteAccountAndPassWord(username, password);
								// Clears cached ranking data, so 10/1012 replies can refill it for
								// this session without duplicate warnings.
								if(GlobalController.GetThis().hash_FakeRankingInfo.Count > 0){
									GlobalController.GetThis().hash_FakeRankingInfo.Clear();
								}
								cls_PlayerData.GetPlayerData().SetMyAnimalDeskRole(msg.animal);
								cls_PlayerData.GetPlayerData().SetLevelLockStatus(msg.slls);
								// The 4/405 reply schedules the hall scene load, and the shop
								// version check may start file downloads.
								SendMessageGetTodayRewordInfor();
								SendMessageRequestShopVersion();
								isConnect = true;
								i_HeatHitCount = 0;
								// Heartbeat begins one interval after login, with a fresh count.
								this.Invoke("SendMessageHeartHitInfo", f_HeartHitTime);
								break;
							case 100001:
								cls_ObjectCClass.ShowMessageBox(0 , "登陆失败" , string.Empty, "sure", string.Empty , string.Empty , string.Empty);
								this.CancelInvoke("ConnectTimeOut");
								cls_ObjectCClass.DestroyWaittingAlart();
								// Failed authentication removes the stored credential file, so a
								// later guest start creates a new account.
								DeleteAccountAndPassWord();
								break;
							case 100003:
								Set_Connect_Server_State(CONNECT_SERVER_STATE.Connect_Login);
								WriteAccountAndPassWord(username, password);
								// Saves credentials, logs out and sends the login again in the
								// Login form.
								smartFox.Logout();
								SendMessageLogin();
								break;
							case 100002:
								cls_ObjectCClass.ShowMessageBox(0, "帐号已存在,请修改账户名从新尝试", string.Empty, "确定", string.Empty, string.Empty, string.Empty);
								Set_Connect_Server_State(CONNECT_SERVER_STATE.Connect_Login);
								// Marks the next disconnect as intentional so no "dropped" box
								// appears for it.
								isDisconnectByMySelf = true;
								break;
							case 100005:
								cls_ObjectCClass.ShowMessageBox(0, string.Empty, "邮件发送成功，请到您注册时填写的邮箱查看", "确定", string.Empty, string.Empty, string.Empty);
								Set_Connect_Server_State(CONNECT_SERVER_STATE.Connect_Login);
								break;
							case 100006:
								cls_ObjectCClass.ShowMessageBox(0, string.Empty, "邮件发送失败，可能您注册填写的邮箱无效", "确定", string.Empty, string.Empty, string.Empty);
								Set_Connect_Server_State(CONNECT_SERVER_STATE.Connect_Login);
								break;
						}
						break;
				}
				break;
			case "3":
				#region 朋友
				switch (platMsg.action){
					//查找朋友
					case "307":
						// Null means no match. Finding the player's own animal id shows a notice;
						// any other match is immediately sent as a friend request.
						MSG_RoomFriendInfo friendInfo = JsonFx.Json.JsonReader.Deserialize<MSG_RoomFriendInfo>((string)platMsg.obj);
						if(friendInfo == null){
							cls_ObjectCClass.ShowMessageBox(0, string.Empty, "没有搜到该玩家", "确定", string.Empty, string.Empty, string.Empty);
						}else if(friendInfo.fId == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId){
							cls_ObjectCClass.ShowMessageBox(0, string.Empty, "搜索到你自己", "确定", string.Empty, string.Empty, string.Empty);
						}else{
							SendMessageAddFriend(friendInfo.fAccount);	
						}
						break;
					case "301":
						MSG_RoomFriendInfoList roomFriendInfoList = JsonFx.Json.JsonReader.Deserialize<MSG_RoomFriendInfoList>((string)platMsg.obj);
						if(talkingManager != null){
							talkingManager.SetFriendList(roomFriendInfoList);
						}
						break;
					//删除好友
					case "303":
						MSG_OpResult deleteResult = JsonFx.Json.JsonReader.Deserialize<MSG_OpResult>((string)platMsg.obj);
						// Only a successful delete refreshes the friend list; other results are
						// ignored silently.
						switch((enum_ResultAddDeleteFriend)deleteResult.ret){
							case enum_ResultAddDeleteFriend.好友删除成功:
								SendMessageRequestFriendList();
								break;
						}
						break;
					//增加好友 或 将其加入黑名单
					case "302":
						MSG_OpResult result = JsonFx.Json.JsonReader.Deserialize<MSG_OpResult>((string)platMsg.obj);
						// Either success refreshes both the suggested list and the friend list.
						// The result enum name is shown as the message for every outcome.
						switch((enum_ResultAddDeleteFriend)result.ret){
							case enum_ResultAddDeleteFriend.好友添加成功:
							case enum_ResultAddDeleteFriend.添加黑名单成功:
								SendMessageGetIntroduceFriendList();
								SendMessageRequestFriendList();
								break;
						}
						cls_ObjectCClass.ShowMessageBox(0, string.Empty, ((enum_ResultAddDeleteFriend)result.ret).ToString(), "确定", string.Empty, string.Empty, string.Empty);
						break;
					//添加推荐好友
					case "305":
						MSG_RoomFriendInfoList introduceFriendList = JsonFx.Json.JsonReader.Deserialize<MSG_RoomFriendInfoList>((string)platMsg.obj);
						GameObject talking = GameObject.Find("UI_talking");
						if(talking != null){
							talking.GetComponent<TalkingManager>().UpdateIntroduceFriendList(introduceFriendList.list);
						}
						break;
					//获取User所在的房间
					case "306":
						FollowFriend followFriend = JsonFx.Json.JsonReader.Deserialize<FollowFriend>((string)platMsg.obj);
						// A missing player or empty deskId shows a failure; otherwise the player
						// joins that room by name.
						if(followFriend == null || string.IsNullOrEmpty(followFriend.deskId)){
							cls_ObjectCClass.ShowMessageBox(0, "获取所在房间失败", "可能此玩家不在房间", "确定", string.Empty, string.Empty, string.Empty);
						}else{
							SendMessageRequestJoinRoomByRoomName(followFriend.deskId);
						}
						break;
				}
				#endregion
				break;
			case "2":
				switch (platMsg.action)
				{
					case "202":
						// Compares the server's mission list version with the cached file and
						// downloads on mismatch or when the file is missing; otherwise it shows
						// the cached list.
						int i_ListVersion = JsonFx.Json.JsonReader.Deserialize<int>((string)platMsg.obj);
						System.IO.FileInfo fi = new System.IO.FileInfo(Application.persistentDataPath + FileData.FileData_任务文档);
						if(fi.Exists){
							string missionListJson = System.IO.File.ReadAllText(Application.persistentDataPath + FileData.FileData_任务文档);
							MSG_MissionList missionListConfig = JsonFx.Json.JsonReader.Deserialize<MSG_MissionList>(missionListJson);
							if(missionListConfig.version != i_ListVersion){
								StartCoroutine("DownLoadMissionList");
							}else{
								HallMissionManager mm = HallMissionManager.GetThis();
								if(mm && mm.gameObject)
									mm.ShowMissionList();
								else
									Debug.Log ("Some Thing Error , info dev .");
							}
						}else{
							StartCoroutine("DownLoadMissionList");
						}
						break;
					case "201":
						MissionList missionList = JsonFx.Json.JsonReader.Deserialize<MissionList>((string)platMsg.obj);
						// Only a non-empty list updates the mission UI; the UI_Hall_Mission object
						// must exist or GetComponent throws.
						if(missionList.list != null && missionList.list.Count > 0){
							GameObject HallMissionManage = GameObject.Find("UI_Hall_Mission");
							HallMissionManage.GetComponent<HallMissionManager>().UpdateMissionList(missionList);
						}else{
							Debug.Log ("=============BUG: NO MISSION LIST ================");
						}
						break;
					//开启章节
					case "208":
						MissionFinish Finish2 = JsonFx.Json.JsonReader.Deserialize<MissionFinish>((string)platMsg.obj);
						// Both 208 and 207 call ChapterOpenSucess on success.
						if(Finish2.ret == (int)enum_MissionError.开启章节成功){
							GameObject.Find("UI_Hall_Mission").GetComponent<HallMissionManager>().ChapterOpenSucess();
						}else{
							Debug.Log ("章节开启失败，请查原因。");
						}
						break;
					//接收任务
					case "207":
						MissionFinish Finish3 = JsonFx.Json.JsonReader.Deserialize<MissionFinish>((string)platMsg.obj);
						if(Finish3.ret == (int)enum_MissionError.接任务成功){
							GameObject.Find("UI_Hall_Mission").GetComponent<HallMissionManager>().ChapterOpenSucess();
						}else{
							Debug.Log ("任务领取失败，请查原因。");
						}
						break;
					//领取任务奖励
					case "203":
						Debug.Log("mainID:" + platMsg.module + "     secondID:" + platMsg.action + "    data:" + (string)platMsg.obj);
						MissionFinish Finish = JsonFx.Json.JsonReader.Deserialize<MissionFinish>((string)platMsg.obj);
						// Only a completed mission reaches the UI; the other listed results do
						// nothing.
						switch((enum_MissionError)Finish.ret){
							case enum_MissionError.任务完成成功:
								GameObject.Find("UI_Hall_Mission").GetComponent<HallMissionManager>().
									MissionGetReward(Finish.mId);
								break;
							case enum_MissionError.任务完成_未达成:

								break;
							case enum_MissionError.成就完成成功:
								break;
						}
						break;
					//请求显示任务气泡
					case "210":
						int id = JsonFx.Json.JsonReader.Deserialize<int>((string)platMsg.obj);
						// Payload is a bare int id passed to the hall's mission tip.
						HallManager.shareInstance.ShowMissionTip(id);
						break;
					default:
						break;
				}
				break;
				//商城存储结果
			case "1":
				switch (platMsg.action)
				{
					case "101":
						MSG_ShoppingListEX shopList = JsonFx.Json.JsonReader.Deserialize<MSG_ShoppingListEX>((string)platMsg.obj);
						// Equal versions keep the cached shop file. A mismatch, such as a local 5
						// against a server 6, starts DownShopList.
						shopSearverVersion = shopList.shopVersion;
						if(shopVersion == shopList.shopVersion){
							print(shopVersion + "   " + shopList.shopVersion + "版本一致");
						}else{
							print(shopVersion + "   " + shopList.shopVersion + "版本不一致");
							StartCoroutine("DownShopList");
						}
						break;
					case "102":
						MGS_BuyPropResult buy = JsonFx.Json.JsonReader.Deserialize<MGS_BuyPropResult>((string)platMsg.obj);
						// On success, each bought prop is auto-equipped when the shop UI is open
						// and the player's grade meets the item's useGrade, and the owned prop
						// list is requested again. The result message box appears for every
						// outcome.
						switch((ShopException)buy.result){
							case ShopException.购买成功:
								GlobalController.GetThis().PlayUICommonSoundPaySuccess();
								GameObject go = GameObject.Find("UIShop(2D)");
								if(buy.propId != null){
									for(int i = 0 ; i < buy.propId.Count ; ++ i){
										MSG_Commodity comm = (MSG_Commodity)ShopUI.GetshopCommodityHashTable()[buy.propId[i]];
										
										if(go != null && cls_PlayerData.GetPlayerData().GetMyAnimal().grade >= comm.useGrade)
											go.GetComponent<ShopUI>().BuySuccessAndEquip(buy.propId[i]);
									}
								}
								SendMessageRequestMyProp();
								break;
						}
						cls_ObjectCClass.ShowMessageBox(0 , ((ShopException)buy.result).ToString() , string.Empty , "确定" , string.Empty , string.Empty , string.Empty);
						break;
					case "103":
						MSG_MyPropList temp = JsonFx.Json.JsonReader.Deserialize<MSG_MyPropList>((string)platMsg.obj);
						m_PropHashTable = new Hashtable();
						// Rebuilds the table from scratch. A repeated propId makes Hashtable.Add
						// throw, which FixedUpdate only logs.
						for(int i = 0 , j = temp.list.Count ; i < j ; ++ i){
							// Prop 10001's count also sets the chat speaker count, as the 1/108
							// reply does.
							if(temp.list[i].propId == 10001){
								TalkingManager.i_speakerCount = temp.list[i].propNum;
							}
							m_PropHashTable.Add(temp.list[i].propId, temp.list[i]);
						}
						
						GameObject HallManage = GameObject.Find("HallManager");
						// The mall is opened only if the hall object exists and the shop's prop
						// table is loaded.
						if(HallManage != null && ShopUI.GetShopPropHashTable() != null){
							HallManage.GetComponent<HallManager>().ShoppingMall();
						}
						break;
					case "104":
						MSG_MyEquipment myEquip = JsonFx.Json.JsonReader.Deserialize<MSG_MyEquipment>((string)platMsg.obj);
						GameObject ShopUIMube = GameObject.Find("UIShop(2D)");
						if(ShopUIMube != null){
							ShopUIMube.GetComponent<ShopUI>().SetMyEquip(myEquip);
						}
						break;
					// 购买道具
					case "106":
						MSG_UsePropResult usePropResult = JsonFx.Json.JsonReader.Deserialize<MSG_UsePropResult>((string)platMsg.obj);
						// On success, the buff and remaining count are applied. An entry with 0
						// left is removed and not added back, so used-up props leave the table.
						if(usePropResult.result == (int)ShopException.购买成功){
							Animal temp1 = cls_PlayerData.GetPlayerData().GetMyAnimal();
							temp1.buff = usePropResult.tb;
							if(m_PropHashTable.ContainsKey(usePropResult.propId)){
								MyProp temp2 = (MyProp)m_PropHashTable[usePropResult.propId];
								temp2.propNum = usePropResult.left;
								m_PropHashTable.Remove(usePropResult.propId);
								if(temp2.propNum > 0){
									m_PropHashTable.Add(temp2.propId , temp2);
								}
							}
							
							GameObject go = GameObject.Find("UIShop(2D)");
							if(go){
								go.GetComponent<ShopUI>().RefreshPackagePage(true);
								go.GetComponent<ShopUI>().UpdateMyProperty();
							}
						}
						cls_ObjectCClass.ShowMessageBox(1, string.Empty, ((ShopException)usePropResult.result).ToString(), "确定", string.Empty, string.Empty, string.Empty);
						break;
					//修改当前装备组
					case "109":
						int num = JsonFx.Json.JsonReader.Deserialize<int>((string)platMsg.obj);
						// Payload is the new current equipment plan id.
						cls_PlayerData.GetPlayerData().GetMyAnimal().currEPId = num;
						break;
					//监听购买道具数量
					case "108":
						MSGPropNum mSGPropNum = JsonFx.Json.JsonReader.Deserialize<MSGPropNum>((string)platMsg.obj);
						if(mSGPropNum.id == 10001){
							TalkingManager.i_speakerCount = mSGPropNum.num;
						}
						break;
					//获取服务器的角色装备
					case "105":
						MSG_MyEquipment equip = JsonFx.Json.JsonReader.Deserialize<MSG_MyEquipment>((string)platMsg.obj);
						// Replaces both the current equips and the stored plan entry for planId,
						// then refreshes the camera preview if present.
						cls_PlayerData.GetPlayerData().GetMyAnimal().equips = equip.equips;
						cls_PlayerData.GetPlayerData().GetMyAnimal().elist[equip.planId] = equip;
						RotationCameraTest RCT = null;
						RCT = (RotationCameraTest)Camera.mainCamera.GetComponent<RotationCameraTest>();
						if(RCT != null){
							RCT.UpdatePlayerSelectEquip(equip);
						}
						break;
					//生成随机订单等待处理
					case "111":
						RandomBuyKey buyRandomKey = JsonFx.Json.JsonReader.Deserialize<RandomBuyKey>((string)platMsg.obj);
						// Caches the order before sending, so SendMessagePurchaseSuccess can read
						// k and oId back from the file right away.
						System.IO.File.WriteAllText(Application.persistentDataPath + FileData.FileData_充值缓存信息, JsonFx.Json.JsonWriter.Serialize(buyRandomKey));
						MSG_Commodity commList = (MSG_Commodity)ShopUI.GetShopPropHashTable()[buyRandomKey.id];
						
						
						SendMessagePurchaseSuccess(commList.model);
						break;
					//订单处理完毕进入购买入库
					case "112":
						// The cache is deleted before the result is read, so it is gone whether
						// the order succeeded or failed.
						System.IO.FileInfo orderInfo = new System.IO.FileInfo(Application.persistentDataPath + FileData.FileData_充值缓存信息);
						if(orderInfo.Exists){
							System.IO.File.Delete(Application.persistentDataPath + FileData.FileData_充值缓存信息);
						}
						
						MGS_BuyPropResult buyResult = JsonFx.Json.JsonReader.Deserialize<MGS_BuyPropResult>((string)platMsg.obj);
						switch((PurchaseException)buyResult.result){
						case PurchaseException.成功处理订单:
							cls_ObjectCClass.ShowMessageBox(0, "充值成功", string.Empty, "确定", string.Empty, string.Empty, string.Empty);
							break;
						default:
							cls_ObjectCClass.ShowMessageBox(0, "充值失败", string.Empty, "确定", string.Empty, string.Empty, string.Empty);
							break;
						}
						break;
					default:
						break;
				}
				break;
			case "5":
				// Null payload means the recipient is offline. Otherwise chat reaches the talking
				// UI, and room chat also reaches the room UI and the sender's in-level avatar.
				MSG_Chat Chat = JsonFx.Json.JsonReader.Deserialize<MSG_Chat>((string)platMsg.obj);
				if(Chat == null){
					cls_ObjectCClass.ShowMessageBox(0 , "对方不在线" , "消息无法接收" , "确定" , string.Empty , string.Empty , string.Empty);
				}else{
					if(null != talkingManager){
						talkingManager.UpdateLastTalking(Chat);
						if(Chat.flag == (int)enum_ChatFlag.房间公聊){
							// The room manager is found once and cached in roomManager.
							if(roomManager == null){
								GameObject GO = GameObject.Find("PlayerRoomManager");
								if(GO){
									roomManager = GO.GetComponent<PlayerRoomManager>();
								}
							}
							if(roomManager){
								roomManager.ShowPlayerChatMsg(Chat);
							}
							
							// Shows the decoded text above the sender's player object, if the
							// sender is present in the current level.
							if(m_levelManager && m_levelManager.GetPlayerControl().ContainsKey(Chat.id)){
								StartCoroutine(((PlayerController3)m_levelManager.GetPlayerControl()[Chat.id]).ShowChatMsg(cls_Base64.DecodeBase64(Chat.msg)));
							}
						}
					}
				}
				break;
			case "7":
				switch (platMsg.action)
				{
					//请求房间列表
					case "710":
						// 请求得到房间列表
						MSG_RoomInfoList roomInfoList_710 = JsonFx.Json.JsonReader.Deserialize<MSG_RoomInfoList>((string)platMsg.obj);
						// HallManager must exist or this throws; 717 shares the handling.
						GameObject HallManage_710 = GameObject.Find("HallManager");
						HallManage_710.GetComponent<HallManager>().UpdataRoomList(roomInfoList_710);
						break;
					case "717":
						// 请求得到房间列表
						MSG_RoomInfoList roomInfoList_717 = JsonFx.Json.JsonReader.Deserialize<MSG_RoomInfoList>((string)platMsg.obj);
						GameObject HallManage_717 = GameObject.Find("HallManager");
						HallManage_717.GetComponent<HallManager>().UpdataRoomList(roomInfoList_717);
						break;
					//请求创建房间 或 请求加入房间
					case "701":
						MSG_AnimalDeskRole animalDeskRole = JsonFx.Json.JsonReader.Deserialize<MSG_AnimalDeskRole>((string)platMsg.obj);
						// 200000 means success. The joining player loads the PlayerRoom scene,
						// while others in the room just add the new seat entry; failures show the
						// room result enum name.
						if(animalDeskRole.result == 200000){
							if(cls_PlayerData.GetPlayerData().GetMyAnimal().account == animalDeskRole.account){
								UICamera.ResetEnableCamera();
								Application.LoadLevel("PlayerRoom");
							}else{
								GameObject temp = GameObject.Find("PlayerRoomManager");
								if(temp != null){
									temp.GetComponent<PlayerRoomManager>().AddPlayerInfo(animalDeskRole);
								}
							}
						}else{
							cls_ObjectCClass.ShowMessageBox(0 , string.Empty , ((enum_RoomResult)animalDeskRole.result).ToString() , "确定" , string.Empty , string.Empty , string.Empty);
						}
						break;
					//请求换座位
					case "715":
						MSG_ExchangeStation stayMessage = JsonFx.Json.JsonReader.Deserialize<MSG_ExchangeStation>((string)platMsg.obj);
						GameObject talking2 = GameObject.Find("PlayerRoomManager");
						if(talking2 != null){
							talking2.GetComponent<PlayerRoomManager>().ChangeStation(stayMessage);
						}
						break;
					//请求获取房间所有玩家的信息
					case "707":
						MSG_AnimalDeskRoleArrayList animalDeskRoleArrayList = JsonFx.Json.JsonReader.Deserialize<MSG_AnimalDeskRoleArrayList>((string)platMsg.obj);
						GlobalController.GetThis().SetLoadLevelName(animalDeskRoleArrayList.lv);
						GlobalController.GetThis().SetGameMode(animalDeskRoleArrayList.lv);
						GameObject.Find("PlayerRoomManager").GetComponent<PlayerRoomManager>().SetPlayerInfoList(animalDeskRoleArrayList);
						break;
					//请求离开房间
					case "703":
						MSG_AnimalLeftRoom animalLeftRoom = JsonFx.Json.JsonReader.Deserialize<MSG_AnimalLeftRoom>((string)platMsg.obj);
						// The leaving player returns to Hall unless already there. For others, the
						// room UI removes them, or, inside a level, their player object is
						// destroyed.
						if(cls_PlayerData.GetPlayerData().GetMyAnimal().account == animalLeftRoom.account){
							if(Application.loadedLevelName != "Hall")
								Application.LoadLevel("Hall");
						}else{
							GameObject temp = GameObject.Find("PlayerRoomManager");
							if(temp != null){
								temp.GetComponent<PlayerRoomManager>().RemovePlayerFromDesk(animalLeftRoom.account);
							}else{
								if(cls_PlayerData.GetPlayerData().GetMyAnimal().account != animalLeftRoom.account && m_levelManager){
									m_levelManager.DestroyPlayer(animalLeftRoom.id);
								}
							}
						}
						break;
					//请求准备
					case "706":
						MSG_AnimalReady animalReady = JsonFx.Json.JsonReader.Deserialize<MSG_AnimalReady>((string)platMsg.obj);
						GameObject talking3 = GameObject.Find("PlayerRoomManager");
						if(talking3 != null){
							PlayerRoomManager temp = talking3.GetComponent<PlayerRoomManager>();
							
							// Own ready toggles the local button. The seat's ready icon is shown
							// only if the account is in the room's role table.
							if(animalReady.account == cls_PlayerData.GetPlayerData().GetMyAnimal().account){
								temp.ShowReady();
							}
							
							if(temp.GetAnimalDeskRoleAL().Contains(animalReady.account))
								temp.m_PlayerPositionGO[((MSG_AnimalDeskRole)temp.GetAnimalDeskRoleAL()[animalReady.account]).deskStation].transform.GetChild(0).GetComponent<cls_PlayerInfoShow>().ShowReadyIcon();
						}
						break;
					//请求取消准备
					case "708":
						MSG_AnimalReady cancelReady = JsonFx.Json.JsonReader.Deserialize<MSG_AnimalReady>((string)platMsg.obj);
						PlayerRoomManager temp2 = GameObject.Find("PlayerRoomManager").GetComponent<PlayerRoomManager>();
						if(cancelReady.account == cls_PlayerData.GetPlayerData().GetMyAnimal().account){
							temp2.ShowCancelReady();
						}
						temp2.m_PlayerPositionGO[((MSG_AnimalDeskRole)temp2.GetAnimalDeskRoleAL()[cancelReady.account]).deskStation].transform.GetChild(0).GetComponent<cls_PlayerInfoShow>().HideReadyIcon();
						break;
					//通知游戏进入倒计时
					case "709":
						MSG_EnterGameScence timeSync = JsonFx.Json.JsonReader.Deserialize<MSG_EnterGameScence>((string)platMsg.obj);
						// Starts the room countdown with the server's remaining time.
						GameObject.Find("PlayerRoomManager").GetComponent<PlayerRoomManager>().SetEnterGameCountTime(timeSync.timeLeft);
						break;
					case "704":
						GameObject.Find("PlayerRoomManager").GetComponent<PlayerRoomManager>().GameBegin();
						break;
					case "705":
						// Without a level manager the packet is dropped; return ends only this
						// message's handling.
						if(m_levelManager == null)
							return;
						m_levelManager.ExitToPlayerRoom();
						break;
					case "718":
						if(m_levelManager == null)
							return;
						MSG_EnterGameScence gamedelayTimeSync = JsonFx.Json.JsonReader.Deserialize<MSG_EnterGameScence>((string)platMsg.obj);
						m_levelManager.SetLeftTime(gamedelayTimeSync.timeLeft);
						break;
				}
				break;
			case "8":
				// Every module 8 game packet is ignored until SetLevelManager has been called.
				if(m_levelManager == null)
					return;
				switch (platMsg.action)
				{
					case "804":
						MSG_AnimalGameRoleList roleInfo = JsonFx.Json.JsonReader.Deserialize<MSG_AnimalGameRoleList>((string)platMsg.obj);
						m_levelManager.InitGamePlayerList(roleInfo);
						break;
					case "810":
						MSG_AnimalGameRole animalGameRole = JsonFx.Json.JsonReader.Deserialize<MSG_AnimalGameRole>((string)platMsg.obj);
						m_levelManager.InitGamePlayer(animalGameRole);
						break;
					case "802":
						MSG_GameControl gameControl = JsonFx.Json.JsonReader.Deserialize<MSG_GameControl>((string)platMsg.obj);
						// Input updates are applied only to players the level already tracks.
						if(m_levelManager.GetPlayerControl() != null && m_levelManager.GetPlayerControl().Contains(gameControl.id)){
							((PlayerController3)m_levelManager.GetPlayerControl()[gameControl.id]).SetControlInfo(gameControl);
						}
						break;
					case "813":
						MSG_CameraControl camareControl = JsonFx.Json.JsonReader.Deserialize<MSG_CameraControl>((string)platMsg.obj);
						
						if(m_levelManager.GetPlayerControl() != null && m_levelManager.GetPlayerControl().Contains(camareControl.id)){
							((PlayerController3)m_levelManager.GetPlayerControl()[camareControl.id]).SetCameraInfo(camareControl);
						}
						break;
					case "808":
						MSG_GamePropInstantiateList propList = JsonFx.Json.JsonReader.Deserialize<MSG_GamePropInstantiateList>((string)platMsg.obj);
						m_levelManager.InstantiateProp(propList);
						break;
					case "812":
						MSG_GetProp getProp = JsonFx.Json.JsonReader.Deserialize<MSG_GetProp>((string)platMsg.obj);
						m_levelManager.GettingProp(getProp);
						break;
					case "815":
						GameInstantScoreList gss = JsonFx.Json.JsonReader.Deserialize<GameInstantScoreList>((string)platMsg.obj);
						m_levelManager.ShowPlayersScore(gss);
						break;
					case "807":
						// Game over: hides the playing UI, then picks the payload type by current
						// mode. Score mode also feeds the final scores into the live scoreboard as
						// id/score pairs.
						GameObject.Find("UI_NetworkPlaying").SetActive(false);

						if(GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_积分模式){
							MSG_GameFinalScoreArrayList msgGameFinalScoreArrayList = JsonFx.Json.JsonReader.Deserialize<MSG_GameFinalScoreArrayList>((string)platMsg.obj);
							m_levelManager.ShowGameFinishInfo(msgGameFinalScoreArrayList);
							
							GameInstantScoreList tempList = new GameInstantScoreList();
							tempList.list = new List<GameInstantScore>();
							for(int i = 0 ; i < msgGameFinalScoreArrayList.list.Count ; ++ i){
								GameInstantScore gs = new GameInstantScore();
								gs.id = msgGameFinalScoreArrayList.list[i].id;
								gs.score = msgGameFinalScoreArrayList.list[i].score;
								tempList.list.Add(gs);
							}
							m_levelManager.ShowPlayersScore(tempList);
						}else if(GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_抢食物){
							MSG_GameFinalScoreArrayList msgGameFinalScoreArrayList = JsonFx.Json.JsonReader.Deserialize<MSG_GameFinalScoreArrayList>((string)platMsg.obj);
							m_levelManager.ShowGameFinishInfo(msgGameFinalScoreArrayList);
						}else if(GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_踢足球
								|| GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_偷食物
								|| GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_一起送汉堡){
							TeamModeGameFinalScore msg = JsonFx.Json.JsonReader.Deserialize<TeamModeGameFinalScore>((string)platMsg.obj);
							m_levelManager.ShowTeamGameFinishIndo(msg);
						}else{
							Debug.LogError ("No This Mode Please Info DEV .");
						}
						break;
					case "818":
						MSG_FairyAttack fairyAttack = JsonFx.Json.JsonReader.Deserialize<MSG_FairyAttack>((string)platMsg.obj);
						// Both the attacker (fid) and the target (tid) must be tracked players
						// before the attack plays.
						if(m_levelManager.GetPlayerControl() != null && 
							m_levelManager.GetPlayerControl().Contains(fairyAttack.fid)
							&& m_levelManager.GetPlayerControl().Contains(fairyAttack.tid)){
							((PlayerController3)m_levelManager.GetPlayerControl()[fairyAttack.fid]).GetComponent<NetworkPlayerBufferManager>().LetSpriteToAttack(fairyAttack);
						}
						break;
					case "819":
						MSG_FairyHit fairyHit = JsonFx.Json.JsonReader.Deserialize<MSG_FairyHit>((string)platMsg.obj);
						if(m_levelManager.GetPlayerControl() != null && m_levelManager.GetPlayerControl().Contains(fairyHit.fid)
							&& m_levelManager.GetPlayerControl().Contains(fairyHit.tid)){
							((PlayerController3)m_levelManager.GetPlayerControl()[fairyHit.fid]).GetComponent<NetworkPlayerBufferManager>().SendSpriteToHit(fairyHit);
						}
						break;
					case "820":
						MSG_RobFood foodInfo = JsonFx.Json.JsonReader.Deserialize<MSG_RobFood>((string)platMsg.obj);
						m_levelManager.SnatchHumburg(foodInfo.did , foodInfo.sid , foodInfo.hid);
						break;
					//抢食物中精灵攻击
					case "821":
						MSG_FairyAttack fairyAttack1 = JsonFx.Json.JsonReader.Deserialize<MSG_FairyAttack>((string)platMsg.obj);
						if(m_levelManager.GetPlayerControl() != null && 
							m_levelManager.GetPlayerControl().Contains(fairyAttack1.fid)
							&& m_levelManager.GetPlayerControl().Contains(fairyAttack1.tid)){
							((PlayerController3)m_levelManager.GetPlayerControl()[fairyAttack1.fid]).GetComponent<NetworkPlayerBufferManager>().LetSnatchHumberToAttack(fairyAttack1);
						}
						break;
					case "822":
						m_levelManager.SendClosedPlayerID();
						break;
					case "823":
						MSG_GetRedHambuger getRedHambuger = JsonFx.Json.JsonReader.Deserialize<MSG_GetRedHambuger>((string)platMsg.obj);
						m_levelManager.GetRedHumber(getRedHambuger.id);
						break;
					case "825":
						ScoreEvent newScore = JsonFx.Json.JsonReader.Deserialize<ScoreEvent>((string)platMsg.obj);
						m_levelManager.ShowTeamScoreInfo(newScore);
						// Each delivered burger also adds one to the star-level count.
						StarLevelManager.GetStarLevelManager().AddCount(
                            enum_StarLevelEvents.星级事件_交付汉堡次数, 1);
						break;
					//HumbugerDrop
					case "811":
						MSG_HumbugerDrop humberger = JsonFx.Json.JsonReader.Deserialize<MSG_HumbugerDrop>((string)platMsg.obj);
						m_levelManager.HumbugerDrop(humberger);
						break;
					//连接运动同步
					case "826":
						
						// Received but not acted on.
						break;
					//同步踢足球小球情况
					case "827":
						FootballSync footballSync = JsonFx.Json.JsonReader.Deserialize<FootballSync>((string)platMsg.obj);
						m_levelManager.MoveFootball(footballSync);
						break;
					//踢足球进球
					case "828":
						BallScoreEvent footballGoal = JsonFx.Json.JsonReader.Deserialize<BallScoreEvent>((string)platMsg.obj);
						m_levelManager.ShowTeamScoreInfo(footballGoal);
						break;
					//踢足球进宝箱
					case "829":
						BallScoreEvent footballInGoal = JsonFx.Json.JsonReader.Deserialize<BallScoreEvent>((string)platMsg.obj);
						m_levelManager.ShowTeamScoreInfo(footballInGoal);
						break;
					//报球自动回归
					case "830":
						BallReset ballReset = JsonFx.Json.JsonReader.Deserialize<BallReset>((string)platMsg.obj);
						m_levelManager.ResetBallController(ballReset.id);
						break;
					//闪电bufer效果
					case "831":
						GameBuff LightinShruck = JsonFx.Json.JsonReader.Deserialize<GameBuff>((string)platMsg.obj);
						m_levelManager.AddBuffToPlayer(LightinShruck.aid, LightinShruck.pid);
						break;
					//增加大炮的力量
					case "832":
						BombPower bombPower = JsonFx.Json.JsonReader.Deserialize<BombPower>((string)platMsg.obj);
						if(m_levelManager.GetPlayerControl() != null && m_levelManager.GetPlayerControl().Contains(bombPower.id)){
							((PlayerController3)m_levelManager.GetPlayerControl()[bombPower.id]).GetComponent<NetworkPlayerBufferManager>().AddBombForce(bombPower);
						}
						break;
					//添加水泡
					case "833":
						PutWaterBubble waterBubble = JsonFx.Json.JsonReader.Deserialize<PutWaterBubble>((string)platMsg.obj);
						m_levelManager.AddBubble(waterBubble);
						break;
					//冰冻水泡和棋子
					case "834":
						HitWaterBubble hitWaterBubble = JsonFx.Json.JsonReader.Deserialize<HitWaterBubble>((string)platMsg.obj);
						m_levelManager.HitBubble(hitWaterBubble);
						break;
					//传送带发送自己的目标
					case "837":
						MSG_Transfer transfer = JsonFx.Json.JsonReader.Deserialize<MSG_Transfer>((string)platMsg.obj);
						if(m_levelManager.GetPlayerControl() != null && m_levelManager.GetPlayerControl().Contains(transfer.id)){
							((PlayerController3)m_levelManager.GetPlayerControl()[transfer.id]).SetBeginTransfer(new Vector3(transfer.x , transfer.y , transfer.z));
						}
						break;
					//广播某个玩家死亡
					case "814":
						AnimalDie animalDie = JsonFx.Json.JsonReader.Deserialize<AnimalDie>((string)platMsg.obj);
						// Assumes the player id is tracked; GetPlayerControllerByID's result is
						// used without a check.
						m_levelManager.GetPlayerControllerByID(animalDie.id).LetPlayerFallDown();
						break;
					//复活
					case "835":
						AnimalDie animalDieAdd = JsonFx.Json.JsonReader.Deserialize<AnimalDie>((string)platMsg.obj);
						// Revives only players the level knows. For the local player, the reborn
						// confirm panel is also hidden and one revive counted.
						if(m_levelManager.hash_PlayerNames.Contains(animalDieAdd.id)){
							PlayerController3 playerController = m_levelManager.GetPlayerControllerByID(animalDieAdd.id);
							playerController.gameObject.SetActive(true);
							playerController.m_Animation.EnforcePlay();
							if(animalDieAdd.id == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId){
								NetWorkPlayingUI aa = NetWorkPlayingUI.GetNetWorkPlayingUI();
								if(aa){
									aa.m_RebornConfirmGO.SetActive(false);
								}
								StarLevelManager.GetStarLevelManager().AddCount(enum_StarLevelEvents.星级事件_复活总数, 1);
							}
						}
						break;
					//客户端发送复活请求后返回成功或失败包
					case "836":
						MSG_RebornResult rebornResult = JsonFx.Json.JsonReader.Deserialize<MSG_RebornResult>((string)platMsg.obj);
						// The reply's result enum name is shown as the message.
						cls_ObjectCClass.ShowMessageBox(0, string.Empty, ((RebornException)rebornResult.ret).ToString() , "确定", string.Empty, string.Empty, string.Empty);
						break;
				}
				break;
				// 点金手
				case "4":
					switch(platMsg.action){
						// 修改人物数值
						case "401":
							// 401, 403, 404 and 407 all pass the same AnimalChange payload to
							// player data.
							AnimalChange animalChange = JsonFx.Json.JsonReader.Deserialize<AnimalChange>((string)platMsg.obj);
							cls_PlayerData.GetPlayerData().ServerCallChangePlayerData(animalChange);
							break;
						// 金币
						case "403":
							AnimalChange animalChange1 = JsonFx.Json.JsonReader.Deserialize<AnimalChange>((string)platMsg.obj);
							cls_PlayerData.GetPlayerData().ServerCallChangePlayerData(animalChange1);
							break;
						// 经验
						case "404":
							AnimalChange animalChange2 = JsonFx.Json.JsonReader.Deserialize<AnimalChange>((string)platMsg.obj);
							cls_PlayerData.GetPlayerData().ServerCallChangePlayerData(animalChange2);
							break;
						//完成一个关卡
						case "407":
							AnimalChange animalChange3 = JsonFx.Json.JsonReader.Deserialize<AnimalChange>((string)platMsg.obj);
							cls_PlayerData.GetPlayerData().ServerCallChangePlayerData(animalChange3);
							break;
						//请求今日的签到信息
						case "405":
							// Stores the daily sign-in data, then loads the hall after a 3 second
							// delay.
							GlobalController.animalDailyActive = JsonFx.Json.JsonReader.Deserialize<AnimalDailyActive>((string)platMsg.obj);
							Invoke("DelayIntoHall" , 3f);
							break;
						//领取每日的奖励的信息
						case "406":
							break;
						//修改个人信息
						case "410":
						case "411":
						case "412":
						case "413":
							MSG_AnimalInfoChange animalInfoChange = JsonFx.Json.JsonReader.Deserialize<MSG_AnimalInfoChange>((string)platMsg.obj);
							
							// 410 to 413 share one payload. On success the profile is replaced and
							// the info panel refreshed, and a password change (411) also rewrites
							// the stored credential file.
							LoginException ret = (LoginException)animalInfoChange.r;
							switch(ret){
							case LoginException.修改成功:
								cls_PlayerData.GetPlayerData().SetMyAnimal(animalInfoChange.a);
								UI_HallChangeInfo hall = UI_HallChangeInfo.Get_UI_ChangeInfo();
								if(hall != null)
									hall.UpdateMyInfo(animalInfoChange.a);
								if(platMsg.action == "411") {
									WriteAccountAndPassWord(animalInfoChange.a.account, animalInfoChange.a.password);	
								}
								break;
							}
							cls_ObjectCClass.ShowMessageBox(1, string.Empty ,  ((LoginException)animalInfoChange.r).ToString(), "确定", string.Empty, string.Empty, string.Empty);
							break;
						// 忘记密码
						case "415":
							int result6 = JsonFx.Json.JsonReader.Deserialize<int>((string)platMsg.obj);
                            cls_ObjectCClass.ShowMessageBox(1, string.Empty, ((LoginException)result6).ToString(), "确定", string.Empty, string.Empty, string.Empty);
							break;
						//注册，切换账号
						case "414":
						case "416":
							int result = JsonFx.Json.JsonReader.Deserialize<int>((string)platMsg.obj);
                            cls_ObjectCClass.ShowMessageBox(1, string.Empty, ((LoginException)result).ToString(), "确定", string.Empty, string.Empty, string.Empty);
							
							// Successful registration or account switch renews the change-info
							// panel, which must exist at that point.
							if(result == (int)LoginException.切换账号成功 
								|| result == (int)LoginException.注册成功){
								
								UI_HallChangeInfo.Get_UI_ChangeInfo().Renew();
							}
							
							break;
					}
					break;
				//世界rank
				case "10":
				switch(platMsg.action){
					//请求单人关卡动物信息
					case "1012":
						Debug.Log((string)platMsg.obj);
						SingleLevelRankData rankData = JsonFx.Json.JsonReader.Deserialize<SingleLevelRankData>((string)platMsg.obj);
						// Keeps the first entry per level; a repeat only logs a warning.
						if(!GlobalController.GetThis().hash_FakeRankingInfo.ContainsKey(rankData.lv))
						{
							GlobalController.GetThis().hash_FakeRankingInfo.Add(rankData.lv, rankData);
						}else{
							Debug.Log("伪排行信息重复添加。请仔细查看，关卡编号：" + rankData.lv.ToString());
						}
						break;

					case "1001":
						// 自己播放结束动画，再根据情况是否添加动物
						SingleLevelFinish sd = JsonFx.Json.JsonReader.Deserialize<SingleLevelFinish>((string)platMsg.obj);
						Debug.Log((string)platMsg.obj);
						// Reports the single-level result to the running game logic, then hides
						// the danger alert if it is visible.
						SingleModeManager.GetThis().GetGameLoginc().GameWinReturn(sd);
						if(SingleModeManager.GetThis().m_UI.m_DangerAlert.activeSelf){
							SingleModeManager.GetThis().m_UI.m_DangerAlert.SetActive(false);
						}
						break;
						//更新当前关卡宝箱的数量
					case "1002":
						AnimalTreasureBox animalTreasureBox = JsonFx.Json.JsonReader.Deserialize<AnimalTreasureBox>((string)platMsg.obj);
						// Treasure counts are applied only when the current logic is the treasure
						// type.
						if(SingleModeManager.GetThis().GetGameLoginc() is GameLogic_MisteryTreasure2)
						{
							(SingleModeManager.GetThis().GetGameLoginc() as GameLogic_MisteryTreasure2).TreasureGameFinish(animalTreasureBox);
						}else{
							Debug.LogError("this is not treasure model , info dev .");
						}
						break;
					case "1005":
						Debug.Log((string)platMsg.obj);
						int treasureNum = JsonFx.Json.JsonReader.Deserialize<int>((string)platMsg.obj);
						// GameObject.Find must succeed here, or GetComponent throws before the sgf
						// check.
						UI_SingleGameFinish sgf = GameObject.Find("UI_SingleGameFinish").GetComponent<UI_SingleGameFinish>();
						if(sgf)
						{
							sgf.m_TreasureController.ShowTreasure(treasureNum);
						}else{
							Debug.LogError("gameobject find logic wrong , info dev .");
						}
						break;
					case "1009":
						int srcode = JsonFx.Json.JsonReader.Deserialize<int>((string)platMsg.obj);
						// Only the "not enough boxes" code shows a message; other codes are
						// ignored.
						if(srcode == (int)SRCode.宝箱个数不足)
						{
							GameObject obj = Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox")) as GameObject;
							obj.GetComponent<UI_SystemMessgeBox>().SetMessageBox("系统提示","该宝箱剩余个数不足", string.Empty, string.Empty);
						}
						break;
					case "1003":
						int messageCode = JsonFx.Json.JsonReader.Deserialize<int>((string)platMsg.obj);
						// 1 allows entry to Level_3; any other value shows the missing-key notice.
						if(messageCode == 1)
						{
							GameObject.Find("HallManager").GetComponent<HallManager>().LoadSingleModeLevel("Level_3");
						}else{
							cls_ObjectCClass.ShowMessageBox(0, "提示：", "\n您没有进入宝箱副本的钥匙，钥匙在游戏中获取或从商城购买。", string.Empty, string.Empty, string.Empty, string.Empty);
						}
						break;
					case "1004":
						SingleLevelStatus status = JsonFx.Json.JsonReader.Deserialize<SingleLevelStatus>((string)platMsg.obj);
						// A nonzero left count loads the level, through HallManager if present or
						// directly into the SinglePlay scene; 0 means the daily limit was reached.
						if(status.left != 0){
							if(GameObject.Find("HallManager")){
								GameObject.Find("HallManager").GetComponent<HallManager>().LoadSingleModeLevel("Level_" + status.lv.ToString());
							}else{
								GlobalController.GetThis().SetLoadLevelName("Level_" + status.lv.ToString());
								Application.LoadLevel("SinglePlay");
							}
						}else{
							cls_ObjectCClass.ShowMessageBox(0, "提示：", "\n您达到了今日进入该副本的最大次数。", string.Empty, string.Empty, string.Empty, string.Empty);
						}
						break;
					case "1006":
						int levelID = JsonFx.Json.JsonReader.Deserialize<int>((string)platMsg.obj);
						GameObject hallBegin = GameObject.Find("UI_Hall_GameBegin");
						// Unlocks the level in the hall's game-begin panel when it is present.
						if(hallBegin && hallBegin.GetComponent<HallGameBeginManger>()){
							hallBegin.GetComponent<HallGameBeginManger>().UnlockLevel(levelID);
						}else{
							Debug.LogError("No found HallGameBeginManger ! info dev .");
						}
						break;
					case "1008":
						int returnNum = JsonFx.Json.JsonReader.Deserialize<int>((string)platMsg.obj);
						// Only the two listed codes show a system message box.
						if(returnNum == (int)SRCode.金币不足 || returnNum == (int)SRCode.必须先解锁上一个关卡)
						{
							if(returnNum == (int)SRCode.金币不足)
							{
								GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox"));
								go.GetComponent<UI_SystemMessgeBox>().SetMessageBox("系统提示","金币不足", string.Empty, string.Empty);
							}else if(returnNum == (int)SRCode.必须先解锁上一个关卡)
							{
								GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox"));
								go.GetComponent<UI_SystemMessgeBox>().SetMessageBox("系统提示", "必须先解锁上一个关卡", string.Empty, string.Empty);
							}
						}
						break;
					case "1010":
						int retCode = JsonFx.Json.JsonReader.Deserialize<int>((string)platMsg.obj);
						// Only the "dungeon locked" code shows a message.
						if(retCode == (int)SRCode.副本未解锁)
						{
							GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/UI/UI_SystemMessageBox"));
							go.GetComponent<UI_SystemMessgeBox>().SetMessageBox("系统提示","副本尚未解锁，请先到副本面板解锁副本。", string.Empty, string.Empty);
						}
						break;
				}
				break;
			case "9":
				// Heartbeat reply: one fewer outstanding beat. The delay is measured from the
				// latest send, so a reply at 100.25 for a send at 100.0 records 0.25.
				print("收到心跳回包" +  i_HeatHitCount);
				i_HeatHitCount--;
				f_deltaHeartHitTime = Time.realtimeSinceStartup - f_SendHeartHitTime;
				break;
			case "11":
				switch(platMsg.action){
					case "1101":
						// Leaderboard data is shown only if the leaderboard panel exists.
						MGS_RankDataList temp = JsonFx.Json.JsonReader.Deserialize<MGS_RankDataList>((string)platMsg.obj);
						UI_LeaderBoard lb = UI_LeaderBoard.Get_UI_Leaderboard();
						if(lb){
							lb.ShowLeaderBoardList(temp);
						}
						break;
				}
				break;
		}
	}
	
	// 写入注册信息
	public void WriteAccountAndPassWord(string account , string password){
		// Saves credentials as JSON to the per-server guest file, the same file SendMessageLogin
		// reads in guest mode.
		AutoRegister autoRegister = new AutoRegister();
		autoRegister.ac = account;
		autoRegister.pwd = password;
		
		string str = JsonFx.Json.JsonWriter.Serialize(autoRegister);
		System.IO.File.WriteAllText(Application.persistentDataPath + FileData.FileData_游客文档 + serverName + ".ini" , str);
	}
	
	private void DeleteAccountAndPassWord(){
		// Removes the per-server credential file if it exists, so the next guest login starts with
		// a random account.
		string filepath = Application.persistentDataPath + FileData.FileData_游客文档 + serverName + ".ini";
		System.IO.FileInfo fi = new System.IO.FileInfo(filepath);
		if(fi.Exists){
			System.IO.File.Delete(filepath);
		}
	}
	
	// 初始化连接超时
	private void ConnectTimeOut() {
		// Invoked by name and cancelled by name on the 6/1 failure and on login result 100001. It
		// disposes the client, so a later connect needs a working smartFox.
		cls_ObjectCClass.DestroyWaittingAlart();
		smartFox.Dispose();
		cls_ObjectCClass.ShowMessageBox(0 , string.Empty , "连接服务器失败" , "确定" , string.Empty , string.Empty , string.Empty);
	}
	
	//避免版本差异 未作修改开始就重启。所以强制延迟
	private void DelayIntoHall(){
		// Called by Invoke three seconds after the 4/405 daily sign-in reply.
		Application.LoadLevel("hall");
	}
}
