// Shared set-up for the job tests: a fresh engine, data folder and server stand-in for every test,
// the start prefabs and scene builders from the host, and the steps a user takes to reach the hall.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly GameServer.Server server;
	protected readonly string dataFolder;

	protected GameTest()
	{
		if (SmartFox.Connection != null) SmartFox.Connection.Dispose();
		SmartFox.Connection = null;
		// The previous test's network object is gone: its handlers leave the static events.
		foreach (FieldInfo f in typeof(SmartFoxClientAPI.SFSEvent).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			f.SetValue(null, null);
		Engine.Reset();
		UICamera.ResetEnableCamera();
		GlobalController.current_Language = Language.CN;
		AssetBundleManager.UnloadAllMirroring(0);
		GlobalController.m_CurrentGameSettings = new GlobalController.GameSettings();
		dataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataFolder);
		Host.Scenes.ServerAddress = "127.0.0.1";
		Host.Scenes.ServerPort = 9000;
		Host.Scenes.Setup(dataFolder);
		server = new GameServer.Server();
		server.Start();
	}

	public virtual void Dispose()
	{
		if (SmartFox.Connection != null) SmartFox.Connection.Dispose();
		SmartFox.Connection = null;
		server.Dispose();
		Engine.Reset();
	}

	/// <summary>Loads the Login scene and runs until the character bundle has loaded.</summary>
	protected LoginManager OpenLogin()
	{
		Application.LoadLevel("Login");
		Engine.Step();
		Assert.True(Engine.RunUntil(() => AssetLoadManager.GetThis().b_LoginLoadDone, 5));
		return GameObject.Find("UI_Login/LoginManager").GetComponent<LoginManager>();
	}

	/// <summary>Clicks the guest login button and runs until the hall is shown.</summary>
	protected HallManager LoginAsGuest()
	{
		OpenLogin();
		Click("UI_Login/Button_Guest");
		Assert.True(Engine.RunUntil(() => HallManager.shareInstance && Application.loadedLevelName == "hall", 15), Log());
		Engine.Run(0.2f);
		return HallManager.shareInstance;
	}

	protected static void Click(string path)
	{
		GameObject button = GameObject.Find(path);
		Assert.True(button != null, "no button " + path);
		button.SendMessage("OnClick");
	}

	/// <summary>The texts of the message boxes on screen.</summary>
	protected static string Shown()
	{
		return Host.Scenes.ShownMessageBoxes();
	}

	protected static string Log()
	{
		lock (Engine.Logs) return string.Join("\n", Engine.Logs.TakeLast(40));
	}
}
