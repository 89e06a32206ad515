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
		dataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataFolder);
		StartAnew();
		server = new GameServer.Server();
		server.Start();
	}

	/// <summary>The program starts (again) on the test's data folder: a fresh engine and game statics, the host's set-up.</summary>
	protected void StartAnew()
	{
		if (SmartFox.Connection != null) SmartFox.Connection.Dispose();
		SmartFox.Connection = null;
		// The previous start's network object is gone: its handlers leave the static events.
		foreach (FieldInfo f in typeof(SmartFoxClientAPI.SFSEvent).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			f.SetValue(null, null);
		Engine.Reset();
		UICamera.ResetEnableCamera();
		GlobalController.current_Language = Language.CN;
		AssetBundleManager.UnloadAllMirroring(0);
		GlobalController.m_CurrentGameSettings = new GlobalController.GameSettings();
		Host.Scenes.ServerAddress = "127.0.0.1";
		Host.Scenes.ServerPort = 9000;
		Host.Scenes.Setup(dataFolder);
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

	/// <summary>The panda's bones the game hangs equipment on (head, chest, back, shoulders, arms, waist).</summary>
	public static readonly string[] PandaEquipPoints = PandaPoints();

	static string[] PandaPoints()
	{
		const string spine = "Bip01/Bip01 Pelvis/Bip01 Spine/", neck = spine + "Bip01 Neck/", head = neck + "Bip01 Head/";
		return new[] { head + "guadian_maozi", head + "guadian_bizi", head + "guadian_huxu", head + "guadian_yanjing",
			spine + "guadian_lingjie", spine + "guadian_pifeng", neck + "Bip01 L Clavicle/guadian_zuojian", neck + "Bip01 R Clavicle/guadian_youjian",
			neck + "Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/guadian_zuoshoubi",
			neck + "Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/guadian_youshoubi",
			"Bip01/Bip01 Pelvis/guadian_zuoyao", "Bip01/Bip01 Pelvis/guadian_youyao" };
	}

	/// <summary>The child at the "a/b/c" path under root, making the missing links.</summary>
	public static GameObject PathUnder(GameObject root, string path)
	{
		Transform t = root.transform;
		foreach (string name in path.Split('/'))
			t = t.Find(name) ?? Host.Scenes.Child(t.gameObject, name).transform;
		return t.gameObject;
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
