// Account and connection jobs (issue 8): login screen, connection, heartbeat, the hall's account and
// profile screens, settings, feedback, downloads and quit, each run from its button or server message.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AccountTests : GameTest
{
	string GuestFile { get { return Path.Combine(dataFolder, "Guest127.0.0.1.ini"); } }

	static void Wait(Func<bool> done, float seconds = 10)
	{
		Assert.True(Engine.RunUntil(done, seconds), Log());
	}

	/// <summary>Runs frames for the given game seconds, giving the network threads time to answer.</summary>
	static void Idle(float seconds)
	{
		Engine.RunUntil(() => false, seconds);
	}

	static void Type(GameObject label, string text)
	{
		label.GetComponent<UILabel>().text = text;
	}

	static void ClickOk()
	{
		UI_SystemMessgeBox box = (UI_SystemMessgeBox)UnityEngine.Object.FindObjectOfType(typeof(UI_SystemMessgeBox));
		box.transform.Find("Button_OK").gameObject.SendMessage("OnClick");
	}

	// ---------------------------------------------------------------- login screen

	[Fact]
	public void GuestLoginLoadsTheHallThreeSecondsAfterTheDailyInfo()
	{
		OpenLogin().OnCallBackDownLoadVersion();
		Wait(() => server.Received.Any(r => r.Module == "4" && r.Action == "405"));
		float asked = Time.time;
		Wait(() => Application.loadedLevelName == "hall");

		Assert.InRange(Time.time - asked, 3f, 3.5f);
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
		server.SetReply("6", "601", "{\"result\":" + result + "}");
		OpenLogin();
		Click("UI_Login/Button_Guest");
		Wait(() => Shown().Contains(text));

		Assert.Equal("old", server.LastLoginName);
		Assert.Equal(result == 100001, !File.Exists(GuestFile));
		Assert.NotEqual("hall", Application.loadedLevelName);
	}

	[Fact]
	public void AccountLoginSavesTheTypedPairAndReadsItBackNextStart()
	{
		LoginManager login = OpenLogin();
		Type(login.m_LableUserName, "bob");
		Type(login.m_LableUserPassword, "secret");
		Click("UI_Login/Button_Login");
		Wait(() => server.LastLoginName == "bob");

		Assert.Equal("secret", server.LastLoginPassword);
		login = OpenLogin();
		Assert.Equal("bob", login.m_LableUserName.GetComponent<UILabel>().text);
		Assert.Equal("secret", login.m_LableUserPassword.GetComponent<UILabel>().text);
	}

	[Theory]
	[InlineData("1.1.0", true)]
	[InlineData("1.0.1", false)]
	public void ANewerMinorServerVersionStopsWithItsBox(string version, bool stopped)
	{
		server.SetFile("gameVersion_9000.txt", version);
		OpenLogin();
		Click("UI_Login/Button_Guest");

		if (stopped)
		{
			Wait(() => Shown().Contains("发现最新版本" + version + "，您需要更新才能继续游戏"));
			Idle(31);
			Assert.Null(server.LastLoginName);
			Assert.DoesNotContain("连接服务器失败", Shown());
		}
		else
			Wait(() => Application.loadedLevelName == "hall");
	}

	[Fact]
	public void NoServerShowsConnectFailure()
	{
		server.Stop();
		OpenLogin();
		Click("UI_Login/Button_Guest");

		Wait(() => Shown().Contains("连接服务器失败"));
		Assert.Null(GameObject.Find("UI_Waitting(Clone)"));
	}

	[Fact]
	public void NoLoginAnswerTimesOutAfterThirtySeconds()
	{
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
			server.Push("6", "603", "");
			Idle(0.2f);
		}
		server.DropClients();
		Wait(() => Shown().Contains(text));

		ClickOk();
		Engine.Step();
		Assert.Equal("Login", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("UI_Login/LoginManager"));
	}

	[Fact]
	public void HeartbeatEveryTenSecondsKeepsAliveWhileAnsweredAndDisconnectsAfterThreeMisses()
	{
		LoginAsGuest();
		server.ClearReceived();
		Idle(41);
		var beats = server.Received.Where(r => r.Module == "9" && r.Action == "901").ToList();
		Assert.Equal(4, beats.Count);
		Assert.All(beats, r => Assert.Equal("H", r.Command));
		Assert.Equal("", Shown());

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

		string info = "neo|pw1|neo@mail.example||0|0";
		Assert.Equal(info, server.LastLoginName);
		Assert.Equal(cls_MD5.GetMD5(cls_MD5.GetMD5(cls_MD5.GetMD5(info))), server.LastLoginPassword);
		Wait(() => File.Exists(GuestFile));
		Assert.Equal("{\"ac\":\"neo\",\"pwd\":\"pw1\"}", File.ReadAllText(GuestFile));
	}

	LoginManager FillRegister(string name, string pw, string repeat, string email)
	{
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
		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		UI_YesOrNoMessageBox box = (UI_YesOrNoMessageBox)UnityEngine.Object.FindObjectOfType(typeof(UI_YesOrNoMessageBox));
		Assert.Equal("确定要退出游戏吗？", box.label_Descript.text);
		Assert.False(Engine.QuitRequested);

		box.transform.Find("Button_Yes").gameObject.SendMessage("OnClick");
		Assert.True(Engine.QuitRequested);
	}
}
