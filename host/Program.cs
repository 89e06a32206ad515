// The start: plays the engine's part for the first scene. It points the game at the server, builds
// the Login scene, clicks the guest or account login button as a user would, runs the frame loop
// and prints what the screens show, then closes the game.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		const string Usage = "usage: Host [--server 127.0.0.1] [--port 9000] [--account NAME PASSWORD] [--seconds 20] [--data DIR]";

		public static int Main(string[] args)
		{
			string account = null, password = null, data = Path.Combine(Directory.GetCurrentDirectory(), "run");
			float seconds = 20;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--server": Scenes.ServerAddress = args[++i]; break;
					case "--port": Scenes.ServerPort = int.Parse(args[++i]); break;
					case "--account": account = args[++i]; password = args[++i]; break;
					case "--seconds": seconds = float.Parse(args[++i], CultureInfo.InvariantCulture); break;
					case "--data": data = args[++i]; break;
					default: Console.Error.WriteLine(Usage); return 2;
				}
			}
			Directory.CreateDirectory(data);
			Engine.Echo = true;
			Scenes.Setup(data);
			Application.LoadLevel("Login");
			Engine.Step();

			GameObject manager = GameObject.Find("UI_Login/LoginManager");
			if (account != null)
			{
				manager.GetComponent<LoginManager>().m_LableUserName.GetComponent<UILabel>().text = account;
				manager.GetComponent<LoginManager>().m_LableUserPassword.GetComponent<UILabel>().text = password;
			}
			// The character bundle loads first; the buttons are pressed once the login screen is ready.
			Engine.RunUntil(() => AssetLoadManager.GetThis().b_LoginLoadDone, 5);
			GameObject.Find(account != null ? "UI_Login/Button_Login" : "UI_Login/Button_Guest").SendMessage("OnClick");

			string shown = string.Empty;
			Engine.RunUntil(() =>
			{
				string now = Scenes.ShownMessageBoxes();
				if (now != shown && now != string.Empty) Console.Write(now);
				shown = now;
				return false;
			}, seconds);

			Console.WriteLine("[screen] level: " + Application.loadedLevelName);
			if (HallManager.shareInstance)
			{
				HallManager hall = HallManager.shareInstance;
				Console.WriteLine("[hall] nickname: " + hall.m_nickName.GetComponent<UILabel>().text
					+ "  gold: " + hall.m_Gold.GetComponent<UILabel>().text
					+ "  level: " + hall.m_level.GetComponent<UILabel>().text);
			}
			Application.Quit();	// the window closes: the game disconnects and PlayerPrefs are written
			return 0;
		}
	}
}
