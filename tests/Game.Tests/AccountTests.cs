// Account and connection jobs: login screen, connection, heartbeat, the hall's account and
// profile screens, settings, feedback, downloads and quit, each run from its button or server message.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the game against the in-process GameServer held in `server`. It shapes the
/// server's answers with SetReply, SetFile and Push, then checks what reached the server (Received,
/// LastLoginName, LastLoginPassword) and what the game wrote into dataFolder.
/// </summary>
public class AccountTests : GameTest
{
	// The language is static and the first start saves it into PlayerPrefs: each test starts, and leaves, in CN.
	public AccountTests() { GlobalController.current_Language = Language.CN; }

	/// <summary>
	/// The base cleanup runs first, then the static language goes back to CN. Tests that switch to
	/// EN would otherwise carry it into the next test, because the language is static and outlives
	/// the instance.
	/// </summary>
	public override void Dispose()
	{
		base.Dispose();
		GlobalController.current_Language = Language.CN;
	}

	string GuestFile { get { return Path.Combine(dataFolder, "Guest127.0.0.1.ini"); } }

	static void Wait(Func<bool> done, float seconds = 10)
	{
		// When the condition is not met in time, the assertion fails with Log() as its message, so
		// the failure shows what the game logged up to the timeout.
		Assert.True(Engine.RunUntil(done, seconds), Log());
	}

	/// <summary>Runs frames for the given game seconds, giving the network threads time to answer.</summary>
	static void Idle(float seconds)
	{
		// The condition never becomes true, so RunUntil always runs the full span. Its false
		// result is ignored here.
		Engine.RunUntil(() => false, seconds);
	}

	/// <summary>
	/// Sets the UILabel text directly, the way a typed entry would end up, without any input
	/// events.
	/// </summary>
	static void Type(GameObject label, string text)
	{
		label.GetComponent<UILabel>().text = text;
	}

	static void ClickOk()
	{
		// Uses whichever system message box FindObjectOfType returns, so the box to confirm should
		// be the only one open.
		UI_SystemMessgeBox box = (UI_SystemMessgeBox)UnityEngine.Object.FindObjectOfType(typeof(UI_SystemMessgeBox));
		box.transform.Find("Button_OK").gameObject.SendMessage("OnClick");
	}

	// ---------------------------------------------------------------- login screen

	[Fact]
	public void GuestLoginLoadsTheHallThreeSecondsAfterTheDailyInfo()
	{
		// Calls the version-download callback directly, which starts the guest login without
		// clicking a button.
		OpenLogin().OnCallBackDownLoadVersion();
		// The 4/405 request marks the daily-info step, and its time is taken as the start point.
		// The 3 to 3.5 second range below leaves half a second for frame steps and network
		// threads.
		Wait(() => server.Received.Any(r => r.Module == "4" && r.Action == "405"));
		float asked = Time.time;
		Wait(() => Application.loadedLevelName == "hall");

		Assert.InRange(Time.time - asked, 3f, 3.5f);
		// Engine.Logs is locked because network threads may append to it while the assertion reads
		// it.
		lock (Engine.Logs) Assert.Contains("得到服务器版本号1.0.0", Engine.Logs);
		Assert.Contains(server.Received, r => r.Module == "1" && r.Action == "101");
	}

	[Theory]
	[InlineData(100001, "登陆失败")]
	[InlineData(100002, "帐号已存在,请修改账户名从新尝试")]
	[InlineData(100005, "邮件发送成功，请到您注册时填写的邮箱查看")]
	[InlineData(100006, "邮件发送失败，可能您注册填写的邮箱无效")]
	public void GuestLoginErrorResultsShowTheirBox(int result, string text)
	{
		File.WriteAllText(GuestFile, "{\"ac\":\"old\",\"pwd\":\"pw\"}");
		// After login the server answers the 6/601 profile request through Answer. This SetReply
		// replaces the data/replies file, so the reply carries only the result code.
		server.SetReply("6", "601", "{\"result\":" + result + "}");
		OpenLogin();
		Click("UI_Login/Button_Guest");
		Wait(() => Shown().Contains(text));

		Assert.Equal("old", server.LastLoginName);
		// Only result 100001 deletes the saved guest file. The other results keep it, so the next
		// guest login reuses "old".
		Assert.Equal(result == 100001, !File.Exists(GuestFile));
		Assert.NotEqual("hall", Application.loadedLevelName);
	}

	[Fact]
	public void AccountLoginSavesTheNameAndReadsItBackNextStart()
	{
		LoginManager login = OpenLogin();
		Type(login.m_LableUserName, "bob");
		Type(login.m_LableUserPassword, "secret");
		Click("UI_Login/Button_Login");
		Wait(() => server.LastLoginName == "bob");

		Assert.Equal("secret", server.LastLoginPassword);
		Assert.DoesNotContain("secret", File.ReadAllText(Path.Combine(dataFolder, "NAndP")));
		login = OpenLogin();
		Assert.Equal("bob", login.m_LableUserName.GetComponent<UILabel>().text);
		Assert.Equal("", login.m_LableUserPassword.GetComponent<UILabel>().text);
	}

	[Theory]
	[InlineData("1.1.0", true)]
	[InlineData("1.0.1", false)]
	public void ANewerMinorServerVersionStopsWithItsBox(string version, bool stopped)
	{
		// SetFile takes precedence over data/files. The game reports version 1.0.0 (the log
		// checked above), so 1.1.0 raises the minor number and 1.0.1 raises only the last one.
		server.SetFile("gameVersion_9000.txt", version);
		OpenLogin();
		Click("UI_Login/Button_Guest");

		if (stopped)
		{
			Wait(() => Shown().Contains("发现最新版本" + version + "，您需要更新才能继续游戏"));
			// Runs past the 30-second login timeout tested further down, to show the stopped login
			// never turns into a connect failure.
			Idle(31);
			Assert.Null(server.LastLoginName);
			Assert.DoesNotContain("连接服务器失败", Shown());
		}
		else
			Wait(() => Application.loadedLevelName == "hall");
	}

	[Fact]
	public void AFailedVersionDownloadStopsTheConnectTimeoutAndLogsIn()
	{
		// A null file makes ReadFile return null, so the version download gets a 404. The empty
		// reply list makes Answer send nothing for 6/601. The test then checks only that the
		// ConnectTimeOut invoke was cancelled once the login was sent.
		server.SetFile("gameVersion_9000.txt", null);
		server.SetReply("6", "601");
		OpenLogin();
		Click("UI_Login/Button_Guest");
		Wait(() => server.LastLoginName != null);
		Assert.False(cls_SmartFoxNetwork.GetSmartFoxNetwork().IsInvoking("ConnectTimeOut"));
	}

	[Fact]
	public void NoServerShowsConnectFailure()
	{
		// Stop closes both listeners, so the connect attempt is refused.
		server.Stop();
		OpenLogin();
		Click("UI_Login/Button_Guest");

		Wait(() => Shown().Contains("连接服务器失败"));
		Assert.Null(GameObject.Find("UI_Waitting(Clone)"));
	}

	[Fact]
	public void NoLoginAnswerTimesOutAfterThirtySeconds()
	{
		// With no 6/601 answer the game keeps waiting. After 28 s no failure is shown, and after
		// 30.5 s it is, which puts the timeout between the two.
		server.SetReply("6", "601");
		OpenLogin();
		Click("UI_Login/Button_Guest");
		Wait(() => server.LastLoginName != null);

		Engine.Run(28);
		Assert.DoesNotContain("连接服务器失败", Shown());
		Engine.Run(2.5f);
		Assert.Contains("连接服务器失败", Shown());
		Assert.Null(GameObject.Find("UI_Waitting(Clone)"));
	}

	[Theory]
	[InlineData(false, "一个坏消息：你掉线了！一个好消息：你可以重新登陆！")]
	[InlineData(true, "你的帐号在其它地方登录，所以你被踢下线了！")]
	public void LostOrKickedShowsItsBoxWhoseButtonReturnsToLogin(bool kicked, string text)
	{
		LoginAsGuest();
		if (kicked)
		{
			// The 6/603 push goes to every logged-in client. The short idle lets the game handle
			// it before DropClients closes the socket; otherwise the drop would arrive as a plain
			// lost connection.
			server.Push("6", "603", "");
			Idle(0.2f);
		}
		server.DropClients();
		Wait(() => Shown().Contains(text));

		ClickOk();
		// One frame lets the scene load that the OK button requested.
		Engine.Step();
		Assert.Equal("Login", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("UI_Login/LoginManager"));
	}

	[Fact]
	public void HeartbeatEveryTenSecondsKeepsAliveWhileAnsweredAndDisconnectsAfterThreeMisses()
	{
		LoginAsGuest();
		// Clearing first leaves only requests sent after login. Four 9/901 beats in 41 s match one
		// beat every 10 s, and each must use the "H" command.
		server.ClearReceived();
		Idle(41);
		var beats = server.Received.Where(r => r.Module == "9" && r.Action == "901").ToList();
		Assert.Equal(4, beats.Count);
		Assert.All(beats, r => Assert.Equal("H", r.Command));
		Assert.Equal("", Shown());

		// An empty reply list stops the server answering heartbeats. For 30 s no box may appear;
		// the disconnect box must then show within 15 s more, matching the third missed beat.
		server.SetReply("9", "901");
		Idle(30);
		Assert.Equal("", Shown());
		Wait(() => Shown().Contains("你掉线了"), 15);
	}

	[Theory]
	[InlineData("", "pw", "pw", "a@b.cn", "请输入用户名")]
	[InlineData("neo", "", "pw", "a@b.cn", "请输入密码")]
	[InlineData("neo", "pw", "", "a@b.cn", "请输入确定密码")]
	[InlineData("neo", "pw", "pw", "", "请输入邮箱地址")]
	[InlineData("neo", "pw", "px", "a@b.cn", "前后输入密码不一致")]
	public void RegisterChecksTheFieldsAndSendsNothing(string name, string pw, string repeat, string email, string box)
	{
		// Each row leaves one field empty or mismatched. A null LastLoginName shows that no login
		// reached the server.
		LoginManager login = FillRegister(name, pw, repeat, email);
		login.RegisterConfirm();
		Idle(1);

		Assert.Contains("[box] " + box, Shown());
		Assert.Null(server.LastLoginName);
	}

	[Fact]
	public void RegisterLogsInWithTheRegistrationAndSavesTheAccount()
	{
		FillRegister("neo", "pw1", "pw1", "neo@mail.example").RegisterConfirm();
		Wait(() => server.LastLoginName != null);

		// Registration logs in with the fields joined by '|' as the login name: an empty nickname
		// and two zeros. The password is that same string hashed with MD5 three times.
		string info = "neo|pw1|neo@mail.example||0|0";
		Assert.Equal(info, server.LastLoginName);
		Assert.Equal(cls_MD5.GetMD5(cls_MD5.GetMD5(cls_MD5.GetMD5(info))), server.LastLoginPassword);
		// The guest file is written after the login answer arrives on a network thread, so the
		// test waits for it before reading it.
		Wait(() => File.Exists(GuestFile));
		Assert.Equal("{\"ac\":\"neo\",\"pwd\":\"pw1\"}", File.ReadAllText(GuestFile));
	}

	LoginManager FillRegister(string name, string pw, string repeat, string email)
	{
		// Register() switches the login screen to its registration fields before they are filled.
		LoginManager login = OpenLogin();
		login.Register();
		Type(login.m_RegistUserName, name);
		Type(login.m_RegistPassWord, pw);
		Type(login.m_RegistRepeatPassWord, repeat);
		Type(login.m_RegistEmail, email);
		return login;
	}

	[Fact]
	public void EscapeAsksAndYesQuits()
	{
		OpenLogin();
		// The key press takes effect in the frame that Step runs, and that frame opens the yes/no
		// box.
		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		UI_YesOrNoMessageBox box = (UI_YesOrNoMessageBox)UnityEngine.Object.FindObjectOfType(typeof(UI_YesOrNoMessageBox));
		Assert.Equal("确定要退出游戏吗？", box.label_Descript.text);
		Assert.False(Engine.QuitRequested);

		box.transform.Find("Button_Yes").gameObject.SendMessage("OnClick");
		Assert.True(Engine.QuitRequested);
	}

	// ---------------------------------------------------------------- hall: account screens

	HallManager hall;

	UI_HallChangeInfo OpenChangeInfo()
	{
		// The prefabs are registered before login so the change-info screen can be created.
		// Received is cleared afterwards, so later checks see only requests made from this screen.
		AccountScreens.RegisterPrefabs();
		hall = LoginAsGuest();
		hall.SendMessage("ShowChangeInfo");
		Engine.Step();
		server.ClearReceived();
		return UI_HallChangeInfo.Get_UI_ChangeInfo();
	}

	string[] Sent(string module, string action)
	{
		// Waits up to 5 s for the request, then returns the arguments of the latest matching one,
		// leaving out module and action.
		Assert.True(server.WaitFor(module, action, 5000), Log());
		return server.Received.Last(r => r.Module == module && r.Action == action).Args;
	}

	[Theory]
	[InlineData("CallBackRenew", "416", 100004, "切换账号成功", "bob")]
	[InlineData("CallBackRenew", "416", 100001, "登陆失败", null)]
	[InlineData("CallBackRegist", "414", 100003, "注册成功", "neo")]
	public void HallRegisterAndChangeAccountShowTheResultAndLogInAgainOnSuccess(string handler, string action, int result, string box, string relogin)
	{
		UI_HallChangeInfo info = OpenChangeInfo();
		string guest = server.LastLoginName;
		info.input_Account.text = "bob";
		info.input_Password.text = "pw";
		info.input_regist_account.text = "neo";
		info.input_regist_password.text = info.input_regist_confirmPassword.text = "pw1";
		info.input_regist_nickname.text = "Neo";
		info.input_regist_email.text = "neo@mail.example";
		// A bare reply body is sent back as 4/<action>, so the reply here is just the result
		// number.
		server.SetReply("4", action, result.ToString());
		info.SendMessage(handler);

		// Changing account sends the account and the password as two arguments. Registering sends
		// one '|'-joined string that includes the nickname.
		Assert.Equal(action == "416" ? new[] { "bob", "pw" } : new[] { "neo|pw1|neo@mail.example|Neo|0|0" }, Sent("4", action));
		Wait(() => Shown().Contains(box));
		if (relogin != null) Wait(() => server.LastLoginName == relogin);
		// The extra second gives an unwanted re-login time to happen. After a failure the last
		// login name must still be the guest's.
		Idle(1);
		Assert.Equal(relogin ?? guest, server.LastLoginName);
	}

	[Fact]
	public void ForgotPasswordSendsTheAccountAndShowsTheResult()
	{
		UI_HallChangeInfo info = OpenChangeInfo();
		info.input_Account.text = "bob";
		server.SetReply("4", "415", "100005");
		info.SendMessage("CallBackForgetPassword");

		Assert.Equal(new[] { "bob" }, Sent("4", "415"));
		Wait(() => Shown().Contains("邮件发送成功"));
	}

	[Theory]
	[InlineData("CallBackRenew", "", "pw", "请输入帐号和密码")]
	[InlineData("CallBackRenew", "bob", "", "请输入帐号和密码")]
	[InlineData("CallBackForgetPassword", "", "", "请输入要找回的帐号")]
	[InlineData("CallBackRegist", "", "a@b.cn", "请输入昵称")]
	[InlineData("CallBackRegist", "Neo", "a@b", "邮箱地址格式不正确")]
	public void HallAccountChecksShowTheirBoxAndSendNothing(string handler, string text, string text2, string box)
	{
		UI_HallChangeInfo info = OpenChangeInfo();
		// One pair of texts fills both the account fields and the nickname and email fields, so
		// each row can drive whichever handler it names.
		info.input_Account.text = text;
		info.input_Password.text = text2;
		info.input_regist_account.text = "neo";
		info.input_regist_password.text = info.input_regist_confirmPassword.text = "pw1";
		info.input_regist_nickname.text = text;
		info.input_regist_email.text = text2;
		info.SendMessage(handler);
		Idle(0.5f);

		Assert.Contains(box, Shown());
		Assert.DoesNotContain(server.Received, r => r.Module == "4");
	}

	// ---------------------------------------------------------------- hall: profile edits

	UI_ChangeInfoMessageBox OpenEdit(string what)
	{
		// Reuses an open change-info screen and opens one through login only when none exists.
		UI_HallChangeInfo info = UI_HallChangeInfo.Get_UI_ChangeInfo() ?? OpenChangeInfo();
		info.SendMessage("CallBackShowChange" + what);
		return (UI_ChangeInfoMessageBox)UnityEngine.Object.FindObjectOfType(typeof(UI_ChangeInfoMessageBox));
	}

	static void Fill(UI_ChangeInfoMessageBox box, params string[] texts)
	{
		// Only as many inputs as given are set; a null text sets that input's text to null.
		for (int i = 0; i < texts.Length; i++) box.input_Array[i].text = texts[i];
	}

	[Fact]
	public void NicknameEditSendsAndTheReplyUpdatesPlayerAndHall()
	{
		OpenChangeInfo();
		// The reply is set before the edit so the 4/412 answer brings nickname "Neo" and
		// headImageId 2.
		server.SetReply("4", "412", "{\"r\":100007,\"a\":{\"account\":\"guest\",\"password\":\"\",\"userName\":\"Neo\",\"headImageId\":2,\"mail\":\"\",\"sex\":0}}");
		UI_ChangeInfoMessageBox box = OpenEdit("NickName");
		// The current nickname shown is the guest profile's "Panda".
		Assert.Equal("Panda", box.label_Array[2].text);
		Fill(box, "Neo");
		box.SendMessage("CallBackChangeNickName");

		Assert.Equal(new[] { "Neo" }, Sent("4", "412"));
		Wait(() => Shown().Contains("修改成功"));
		Assert.Equal("Neo", cls_PlayerData.GetPlayerData().GetMyAnimal().userName);
		Assert.Equal("Neo", hall.m_nickName.GetComponent<UILabel>().text);
		// The assertion expects headImageId 2 to show as HeadIcon plus "3".
		Assert.Equal(ImageName.ImageName_HeadIcon + "3", hall.m_headSprite.spriteName);
		Assert.Equal("Neo", UI_HallChangeInfo.Get_UI_ChangeInfo().label_InfoNickName.text);
		// The edit box is gone after one more frame.
		Engine.Step();
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(UI_ChangeInfoMessageBox)));
	}

	[Theory]
	[InlineData("PassWord", "411", "old1", "new1", "new1")]
	[InlineData("Email", "413", "neo@mail.example", null, null)]
	public void PasswordAndEmailEditsSendTheirRequest(string what, string action, string a, string b, string c)
	{
		OpenChangeInfo();
		// The stored password is set so that "old1" passes the old-password check.
		cls_PlayerData.GetPlayerData().GetMyAnimal().password = "old1";
		UI_ChangeInfoMessageBox box = OpenEdit(what);
		Fill(box, a, b, c);
		box.SendMessage("CallBackChange" + what);

		// The email edit sends one argument; the password edit sends the old and the new password.
		Assert.Equal(b == null ? new[] { a } : new[] { a, b }, Sent("4", action));
	}

	[Fact]
	public void HeadEditSendsOnlyAChangedHead()
	{
		OpenChangeInfo();
		// The first confirm keeps the current head and must send nothing. The single 4/410
		// asserted at the end proves it. The second opening shows box 1 ticked as the current
		// head, and box 3 is then picked.
		OpenEdit("Head").SendMessage("CallBackChaneHead");
		Engine.Step();
		UI_ChangeInfoMessageBox box = OpenEdit("Head");
		Engine.Step();
		Assert.True(box.checkboxGO[1].GetComponent<UICheckbox>().isChecked);
		box.checkboxGO[3].SendMessage("OnClick");
		box.SendMessage("CallBackChaneHead");

		Assert.Equal(new[] { "3" }, Sent("4", "410"));
		Assert.Single(server.Received, r => r.Action == "410");
	}

	[Fact]
	public void AGuestsPasswordIsFilledInForTheChange()
	{
		OpenChangeInfo();
		// The guest's stored password is the MD5 of "guest". The edit prefills the old-password
		// input with it, and that value is sent unchanged as the first argument.
		string md5 = cls_MD5.GetMD5("guest");
		cls_PlayerData.GetPlayerData().GetMyAnimal().password = md5;
		UI_ChangeInfoMessageBox box = OpenEdit("PassWord");
		Fill(box, box.input_Array[0].text, "new1", "new1");
		box.SendMessage("CallBackChangePassWord");

		Assert.Equal(new[] { md5, "new1" }, Sent("4", "411"));
	}

	[Theory]
	[InlineData("PassWord", "", "n", "n", "旧密码不能为空")]
	[InlineData("PassWord", "bad", "n", "n", "旧密码输入不正确")]
	[InlineData("PassWord", "old1", "", "", "密码不能为空")]
	[InlineData("PassWord", "old1", "n", "m", "确认密码与新密码不一致")]
	[InlineData("NickName", "", "", "", "请输入新昵称")]
	[InlineData("Email", "", "", "", "请输入新邮箱")]
	[InlineData("Email", "a@b", "", "", "邮箱格式可能不正确")]
	public void ProfileEditChecksShowTheirBoxAndSendNothing(string what, string a, string b, string c, string text)
	{
		OpenChangeInfo();
		cls_PlayerData.GetPlayerData().GetMyAnimal().password = "old1";
		UI_ChangeInfoMessageBox box = OpenEdit(what);
		Fill(box, a, b, c);
		box.SendMessage("CallBackChange" + what);
		Idle(0.5f);

		Assert.Contains(text, Shown());
		Assert.DoesNotContain(server.Received, r => r.Module == "4");
	}

	[Theory]
	[InlineData("411", 100007, "修改成功")]
	[InlineData("412", 100009, "昵称已存在")]
	public void ProfileReplySavesANewPasswordAndAFailureChangesNothing(string action, int result, string text)
	{
		OpenChangeInfo();
		// The reply is pushed without a request. Result 100007 updates the nickname and saves the
		// new account and password to the guest file. 100009 leaves the nickname "Panda" and the
		// file untouched.
		server.Push("4", action, "{\"r\":" + result + ",\"a\":{\"account\":\"bob\",\"password\":\"new1\",\"userName\":\"Neo\"}}");
		Wait(() => Shown().Contains(text));

		Assert.Equal(result == 100007 ? "Neo" : "Panda", hall.m_nickName.GetComponent<UILabel>().text);
		Assert.Equal(result == 100007, File.Exists(GuestFile) && File.ReadAllText(GuestFile) == "{\"ac\":\"bob\",\"pwd\":\"new1\"}");
	}

	// ---------------------------------------------------------------- hall: settings, feedback, downloads

	[Fact]
	public void SettingsAreSavedAndReadBackNextStart()
	{
		hall = LoginAsGuest();
		hall.GameOption();
		// Each slider's receiver and function are wired by hand, so setting sliderValue calls the
		// hall's volume update.
		foreach (var (slider, fn, value) in new[] { (hall.m_soundSlider, "UpdateSoundVolume", 0.2f), (hall.m_musicSlider, "UpdateMusicVolume", 0.7f) })
		{
			UISlider s = slider.GetComponent<UISlider>();
			s.eventReceiver = hall.gameObject;
			s.functionName = fn;
			s.sliderValue = value;
		}
		hall.m_ControlCheck[0].GetComponent<UICheckbox>().isChecked = true;
		hall.m_ControlCheck[1].GetComponent<UICheckbox>().isChecked = false;
		hall.OnControlChoice();
		Assert.Equal("是否开始体感控制行走方向的教程?", ((UI_YesOrNoMessageBox)UnityEngine.Object.FindObjectOfType(typeof(UI_YesOrNoMessageBox))).label_Descript.text);
		hall.m_isShowNewPlayerMention[0].GetComponent<UICheckbox>().isChecked = false;
		hall.m_isShowNewPlayerMention[1].GetComponent<UICheckbox>().isChecked = true;
		hall.OnShowNewPlayer();
		// Switches the language from CN to EN; the test after restarting expects EN from
		// PlayerPrefs.
		hall.SendMessage("CallBackLanguage");
		hall.GameOptionBack();

		Assert.Contains("\"f_SoundVolume\":0.2,\"f_MusicVolume\":0.7,\"i_ControlType\":0,\"b_NewPlayerMention\":false}",
			File.ReadAllText(Path.Combine(dataFolder, "GameSetting.ini")));
		// Quit and StartAnew stand for a fresh run, so the values below must come back from
		// GameSetting.ini and PlayerPrefs.
		Application.Quit();
		StartAnew();
		hall = LoginAsGuest();
		GlobalController.GameSettings read = GlobalController.m_CurrentGameSettings;
		Assert.Equal((0.2f, 0.7f, 0, false), (read.f_SoundVolume, read.f_MusicVolume, read.i_ControlType, read.b_NewPlayerMention));
		Assert.Equal(0.7f, GlobalController.GetThis().BGM_Music.volume);
		Assert.Equal(Language.EN, GlobalController.current_Language);	// kept in PlayerPrefs

		hall.GameOption();
		Engine.Step();
		bool[] Checked(GameObject[] boxes) => boxes.Select(b => b.GetComponent<UICheckbox>().isChecked).ToArray();
		Assert.Equal(new[] { true, false }, Checked(hall.m_ControlCheck));
		Assert.Equal(new[] { true, false }, Checked(hall.m_isShowNewPlayerMention));	// English
		Assert.Equal((0.2f, 0.7f), (hall.m_soundSlider.GetComponent<UISlider>().sliderValue, hall.m_musicSlider.GetComponent<UISlider>().sliderValue));
	}

	[Fact]
	public void AddressEditorSavesTheTypedServerToIpIni()
	{
		LoginAsGuest();
		// isShowIP shows the address editor drawn with immediate GUI. Typed returns "localhost"
		// for the field at y 30, and Pressed reports the "saveIP" button, so a single Step types
		// and saves.
		cls_SmartFoxNetwork.GetSmartFoxNetwork().isShowIP = true;
		GUI.Typed = (at, text) => at.y == 30 ? "localhost" : text;
		GUI.Pressed = text => text == "saveIP";
		Engine.Step();

		Assert.Equal("localhost", File.ReadAllText(Path.Combine(dataFolder, "ip.ini")));
	}

	static string Title(GameObject panel)
	{
		return panel.transform.Find("Label_Title").GetComponent<UILabel>().text;
	}

	[Fact]
	public void LanguageButtonReloadsTheHallAndChatTexts()
	{
		hall = LoginAsGuest();
		// The hall and chat panels get Label_Title children so the reloaded texts can be read
		// back.
		hall.m_GameHall = new GameObject("UI_Hall");
		Host.Scenes.Child(hall.m_GameHall, "Label_Title", typeof(UILabel));
		GameObject talking = GameObject.Find("UI_talking");
		Host.Scenes.Child(talking, "Label_Title", typeof(UILabel));

		Assert.Equal(Language.CN, GlobalController.current_Language);
		hall.SendMessage("CallBackLanguage");
		Assert.Equal(Language.EN, GlobalController.current_Language);
		Engine.Step();
		Assert.Equal(("Hall", "Chat"), (Title(hall.m_GameHall), Title(talking)));
		// The language is kept in PlayerPrefs as its integer value.
		Assert.Equal((int)Language.EN, PlayerPrefs.GetInt("Language"));

		hall.SendMessage("CallBackLanguage");
		Engine.Step();
		Assert.Equal(("大厅", "聊天"), (Title(hall.m_GameHall), Title(talking)));
	}

	[Fact]
	public void OptionPanelLanguageChoiceReloadsItsTexts()
	{
		OpenLogin();
		NetWorkOptionController option = AccountScreens.OptionPanel();
		Engine.Step();
		Assert.True(option.m_isShowNewPlayerMention[1].GetComponent<UICheckbox>().isChecked);

		// The panel starts with checkbox 1 ticked under CN. Ticking box 0 instead and choosing
		// switches to EN and reloads the title.
		option.m_isShowNewPlayerMention[1].GetComponent<UICheckbox>().isChecked = false;
		option.m_isShowNewPlayerMention[0].GetComponent<UICheckbox>().isChecked = true;
		option.OnLangeuageChoice();
		Engine.Step();
		Assert.Equal("Options", Title(option.gameObject));
		Assert.Equal(Language.EN, GlobalController.current_Language);
	}

	[Theory]
	[InlineData("too slow", true)]
	[InlineData("", false)]
	public void FeedbackSendsTheTextOrRefusesAnEmptyOne(string text, bool sent)
	{
		AccountScreens.RegisterPrefabs();
		hall = LoginAsGuest();
		hall.m_buttonGroupAnim.AddComponent<Animation>();
		hall.ShowFeedBack();
		UI_FeedBack feedback = GameObject.Find("UI_FeedBack").GetComponent<UI_FeedBack>();
		feedback.label_input.text = text;
		// An empty text shows the empty-content box and sends no 4/417. A sent one carries an
		// empty first argument and the text second, then moves the text into the content label and
		// clears the input.
		feedback.SendMessage("OnSubmit");
		Idle(0.5f);

		if (sent)
		{
			Assert.Equal(new[] { "", text }, Sent("4", "417"));
			Assert.Equal((text, ""), (feedback.label_content.text, feedback.label_input.text));
		}
		else
		{
			Assert.Contains("内容不能为空。", Shown());
			Assert.DoesNotContain(server.Received, r => r.Action == "417");
		}
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(0, true)]
	public void ADifferentShopVersionFetchesPropThenGameConfig(int localVersion, bool fetched)
	{
		string served = File.ReadAllText(Path.Combine(server.DataDir, "files", "prop_9000.txt"));
		// The Replace relies on the exact spacing of "shopVersion" in the served file. Local
		// version 1 equals the served one, so nothing is fetched; 0 differs.
		string local = served.Replace("\"shopVersion\": 1", "\"shopVersion\": " + localVersion);
		File.WriteAllText(Path.Combine(dataFolder, "prop"), local);
		LoginAsGuest();
		Idle(0.5f);
		// gameConfig is fetched after prop, so its file appearing means both fetches have
		// finished.
		if (fetched) Wait(() => File.Exists(Path.Combine(dataFolder, "gameConfig")));

		Assert.Equal(fetched ? served : local, File.ReadAllText(Path.Combine(dataFolder, "prop")));
		Assert.Equal(fetched, File.Exists(Path.Combine(dataFolder, "gameConfig")));
	}

	[Theory]
	[InlineData(null, true)]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void ADifferentMissionVersionFetchesTheMissions(int? localVersion, bool fetched)
	{
		LoginAsGuest();
		string path = Path.Combine(dataFolder, "mission");
		// A null version writes no file at all, which counts as different. The 2/202 push
		// announces version "1", so only a local 1 skips the fetch.
		string local = "{\"version\":" + localVersion + ",\"mList\":[]}";
		if (localVersion != null) File.WriteAllText(path, local);
		server.Push("2", "202", "1");
		string served = File.ReadAllText(Path.Combine(server.DataDir, "files", "mission_9000.txt"));
		// The idle gives a wrong fetch time to overwrite the file when none is expected.
		Idle(0.5f);
		if (fetched) Wait(() => File.Exists(path) && File.ReadAllText(path) == served);

		Assert.Equal(fetched ? served : local, File.ReadAllText(path));
	}
}
