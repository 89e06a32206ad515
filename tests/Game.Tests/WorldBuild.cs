// What the world tests build in place of the levels' prefabs: scripts with their parts filled as the
// prefabs have them, the colliders that run into them, and the few managers they call.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class W
{
	/// <summary>
	/// A live object carrying the script (and the extra components), its public fields filled before
	/// Awake: a GameObject or Transform field gets a child with a renderer, another component field a
	/// child with that component.
	/// </summary>
	public static Component Make(Type type, params Type[] extra)
	{
		GameObject go = new GameObject(type.Name);
		go.SetActive(false);
		foreach (Type t in extra) go.AddComponent(t);
		Component c = go.AddComponent(type);
		Fill(c);
		go.SetActive(true);
		return c;
	}

	public static T Make<T>(params Type[] extra) where T : Component
	{
		return (T)Make(typeof(T), extra);
	}

	public static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) as UnityEngine.Object != null) continue;
			if (f.FieldType == typeof(GameObject) || f.FieldType == typeof(Transform))
			{
				GameObject part = Host.Scenes.Child(c.gameObject, f.Name, typeof(MeshRenderer));
				f.SetValue(c, f.FieldType == typeof(GameObject) ? (object)part : part.transform);
			}
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
				f.SetValue(c, Host.Scenes.Child(c.gameObject, f.Name, f.FieldType).GetComponent(f.FieldType));
		}
	}

	/// <summary>A prefab (not in the scene) carrying the script with its parts filled.</summary>
	public static GameObject Prefab(string name, params Type[] types)
	{
		GameObject go = new GameObject(name);
		Engine.RegisterAsset("World/" + name, go);
		foreach (Type t in types) Fill(go.AddComponent(t));
		return go;
	}

	/// <summary>
	/// The panda body (with its animation, tray and equipment points) and its head (with the face
	/// morph) in the loaded bundle, as the character bundle holds them.
	/// </summary>
	public static void Panda()
	{
		GameObject body = Prefab("An_Panda_Empty_01", typeof(Animation));
		foreach (string path in new[] { "Ca_Panda_Body_01", "Bip01/Bip01 Prop1/objBox01" }.Concat(GameTest.PandaEquipPoints))
		{
			Transform t = body.transform;
			foreach (string part in path.Split('/'))
				t = t.Find(part) ?? Host.Scenes.Child(t.gameObject, part, typeof(MeshRenderer)).transform;
		}
		GameObject face = Prefab("An_Panda_Head", typeof(MegaMorph), typeof(MegaModifyObject), typeof(GetHeadMeshRender));
		face.GetComponent<MegaModifyObject>().enabled = false;
		face.GetComponent<GetHeadMeshRender>().skr.sharedMesh = new Mesh();
		AssetLoadManager.GetThis().hash_SceneResources[body.name] = body;
		AssetLoadManager.GetThis().hash_SceneResources[face.name] = face;
	}

	/// <summary>A fresh AssetLoadManager holding the given prefabs under their names.</summary>
	public static AssetLoadManager Bundle(params GameObject[] prefabs)
	{
		AssetLoadManager assets = new GameObject("GlobalManager").AddComponent<AssetLoadManager>();
		assets.Init();
		foreach (GameObject p in prefabs) assets.hash_SceneResources[p.name] = p;
		return assets;
	}

	/// <summary>Something with a collider that can run into things.</summary>
	public static Collider Thing(string name, string tag = "Untagged")
	{
		GameObject go = new GameObject(name, typeof(Rigidbody), typeof(SphereCollider));
		go.tag = tag;
		return go.collider;
	}

	/// <summary>The single-play player as the obstacles meet it (its controller idle).</summary>
	public static Collider Player(Vector3 position)
	{
		Collider player = Thing("Player", "Player");
		player.gameObject.SetActive(false);
		player.gameObject.AddComponent<SinglePlayerController>().enabled = false;
		player.gameObject.SetActive(true);
		player.transform.position = position;
		return player;
	}

	/// <summary>An online player (its controller idle) with the given animal id, and the level's joystick it sets up.</summary>
	public static Collider OnlinePlayer(int id)
	{
		if (JoyStickController.joyStick == null) JoyStickController.joyStick = Make<JoyStickController>(typeof(BoxCollider));
		Collider player = Thing("Player" + id, "Player");
		player.gameObject.SetActive(false);
		PlayerController3 controller = player.gameObject.AddComponent<PlayerController3>();
		controller.enabled = false;
		typeof(PlayerController3).GetField("m_PlayerInfo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, new MSG_AnimalGameRole { animalId = id });
		player.gameObject.SetActive(true);
		return player;
	}

	/// <summary>The single-play level's manager as far as the intro camera reads it (its loading left out).</summary>
	public static SingleModeManager SingleLevel()
	{
		SingleModeManager level = new GameObject("SingleModeManager").AddComponent<SingleModeManager>();
		level.enabled = false;
		typeof(SingleModeManager).GetField("m_SingleModeManager", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, level);
		return level;
	}

	public static void Enter(Component target, Collider other)
	{
		target.gameObject.SendMessage("OnTriggerEnter", other);
	}

	public static Camera MainCamera(Vector3 position, Vector3 euler)
	{
		GameObject go = new GameObject("Main Camera", typeof(Camera));
		go.tag = "MainCamera";
		go.transform.position = position;
		go.transform.eulerAngles = euler;
		return go.camera;
	}

	/// <summary>A star manager that counts the event (with no score steps, so no HUD is needed).</summary>
	public static StarLevelManager.Cls_StarValue Stars(enum_StarLevelEvents e)
	{
		GameObject go = new GameObject("StarLevelManager");
		go.SetActive(false);
		StarLevelManager stars = go.AddComponent<StarLevelManager>();
		stars.starLevelInfo = new Cls_StarLevelInfo[0];
		stars.enabled = false;
		go.SetActive(true);
		StarLevelManager.Cls_StarValue value = new StarLevelManager.Cls_StarValue();
		value.levelInfo = new Cls_StarLevelInfo { starLevelEvents = e, starLevelType = enum_StarLevelType.星级评定类型_累计总数, i_baseValue = 99, i_deltaValue = 1 };
		stars.dic_starValue[e.ToString()] = value;
		return value;
	}

	public static float Alpha(Transform t)
	{
		return t.renderer.material.GetColor("_Color").a;
	}
}
