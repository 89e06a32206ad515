// Builders for the hall's screens and prefabs that the hall tests open (scenes and prefabs are not
// in the repository): each builds just the objects and fields the screen's script touches.
using System.IO;
using UnityEngine;
using static Host.Scenes;

public static class HallScreens
{
	/// <summary>Saves the game settings (GameSetting.ini) so the hall starts with or without the guide.</summary>
	public static void Settings(string dataFolder, bool guide, int step = 0)
	{
		File.WriteAllText(Path.Combine(dataFolder, "GameSetting.ini"),
			"{\"i_NewGuideStep\":" + step + ",\"f_SoundVolume\":0.5,\"f_MusicVolume\":0.5,\"i_ControlType\":1,\"b_NewPlayerMention\":" + (guide ? "true" : "false") + "}");
	}

	/// <summary>The prefabs the hall's entry opens: the mission bubble and the daily reward board with its confirm dialog.</summary>
	public static void EntryPrefabs()
	{
		GameObject bubble = Prefab("Prefabs/UI/Tips/BubbleTaskTips");
		Wire(bubble.AddComponent<UI_BublleTaskTips>());

		GameObject point = Prefab("Prefabs/Reword/RewordPoint");
		Child(point, "Label", typeof(UILabel));
		GameObject board = Prefab("Prefabs/UI/UI_TodayReword");
		Wire(board.AddComponent<TodayReword>());
		Button(board, "Button_Get", board, "CallBackGetTodayReword");
		Wire(Prefab("Prefabs/UI/UI_TodayRewordConfirm").AddComponent<UI_TodayRewordConfirm>());
	}

	/// <summary>A child at the path under root, making the missing links.</summary>
	static GameObject At(GameObject root, string path)
	{
		GameObject at = root;
		foreach (string name in path.Split('/'))
		{
			Transform t = at.transform.Find(name);
			at = t != null ? t.gameObject : Child(at, name);
		}
		return at;
	}

	/// <summary>
	/// The character model of the character bundle (a blank object there) with what the hall's
	/// characters use: its Animation, the body mesh, the prop box and the 12 equipment points.
	/// </summary>
	public static void PandaModel()
	{
		GameObject panda = Prefab("Models/An_Panda_Empty_01");
		panda.AddComponent<Animation>();
		Child(panda, "Ca_Panda_Body_01", typeof(MeshRenderer));
		At(panda, "Bip01/Bip01 Prop1/objBox01");
		const string spine = "Bip01/Bip01 Pelvis/Bip01 Spine/", neck = spine + "Bip01 Neck/";
		foreach (string point in new[] { neck + "Bip01 Head/guadian_maozi", neck + "Bip01 Head/guadian_bizi", neck + "Bip01 Head/guadian_huxu",
			neck + "Bip01 Head/guadian_yanjing", spine + "guadian_lingjie", spine + "guadian_pifeng", neck + "Bip01 L Clavicle/guadian_zuojian",
			neck + "Bip01 R Clavicle/guadian_youjian", neck + "Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/guadian_zuoshoubi",
			neck + "Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/guadian_youshoubi", "Bip01/Bip01 Pelvis/guadian_zuoyao", "Bip01/Bip01 Pelvis/guadian_youyao" })
			At(panda, point);
		AssetLoadManager.GetThis().hash_SceneResources["An_Panda_Empty_01"] = panda;

		// The head that ShopUI.AttachHead puts on the body: its skin (no bones) and the face morph.
		GameObject head = Prefab("Models/An_Panda_Head");
		Child(head, "Bones");
		SkinnedMeshRenderer skin = Child(head, "Skin", typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>();
		skin.sharedMesh = new Mesh();
		head.AddComponent<GetHeadMeshRender>().skr = skin;
		head.AddComponent<MegaMorph>();
		head.AddComponent<MegaModifyObject>();
		AssetLoadManager.GetThis().hash_SceneResources["An_Panda_Head"] = head;
	}

	/// <summary>
	/// The hall's character ring: the main camera (RotationCameraTest) looking at four characters
	/// (HallPlayerSelect with a collider and the name/LabelName, name/PropName labels).
	/// </summary>
	public static HallPlayerSelect[] CharacterRing()
	{
		PandaModel();
		GameObject ring = new GameObject("Players");
		HallPlayerSelect[] players = new HallPlayerSelect[4];
		Vector3[] at = { new Vector3(3, 0, 0), new Vector3(0, 0, 3), new Vector3(-3, 0, 0), new Vector3(0, 0, -3) };
		for (int i = 0; i < 4; i++)
		{
			GameObject go = Child(ring, "Player" + i, typeof(BoxCollider));
			go.transform.localPosition = at[i];
			Child(Child(go, "name"), "LabelName", typeof(UILabel));
			Child(go.transform.Find("name").gameObject, "PropName", typeof(UILabel));
			go.SetActive(false);
			players[i] = go.AddComponent<HallPlayerSelect>();
			players[i].m_PlayerAniClip = new AnimationClip();
			players[i].vec_LocalScale = Vector3.one;
			go.SetActive(true);
		}
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 2, -5);
		camera.AddComponent<Camera>();
		camera.AddComponent<RotationCameraTest>().m_Target = ring.transform;
		return players;
	}
}
