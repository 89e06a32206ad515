// Test-side builders for the social screens: the chat and friend prefabs the talking panel loads, the
// room list row, the create-room picker, the seat card and the PlayerRoom scene (scenes and prefabs
// are not in the repository, so the tests build them as the scenes would hold them).
using System;
using UnityEngine;
using static Host.Scenes;

public static class SocialScreens
{
	/// <summary>Registers the social prefabs and the PlayerRoom scene; call before the hall is loaded.</summary>
	public static void Register()
	{
		GameObject talking = (GameObject)Resources.Load("Prefabs/Talking/UI_talking");
		TalkingManager tm = talking.GetComponent<TalkingManager>();
		GameObject tabs = Child(talking, "Tabs");
		tm.m_friendCheckBoxGO = new GameObject[3];
		tm.m_pageGO = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			tm.m_pageGO[i] = Child(talking, "Page" + i);
			UICheckbox box = Child(tabs, "Tab" + i, typeof(UICheckbox)).GetComponent<UICheckbox>();
			box.radioButtonRoot = tabs.transform;
			box.eventReceiver = talking;
			box.startsChecked = i == 1;
			tm.m_friendCheckBoxGO[i] = box.gameObject;
		}

		Wire(Prefab("Prefabs/Talking/talkingItem").AddComponent<ChatItem>());
		Prefab("Prefabs/Talking/FriendListGrid").AddComponent<UIPanel>();
		Prefab("Prefabs/Talking/AddfriendItemEmpty").AddComponent<UIButtonMessage>();
		FriendItem("Prefabs/Talking/MyfriendItem", "CallBackAddFriend");
		FriendItem("Prefabs/Talking/AddfriendItem", "CallBackShowUserInfoUI");
		for (int i = 0; i < 3; i++)
			Wire(Prefab("Prefabs/Talking/friendInfoUI" + i).AddComponent<FriendInfoManager>());

		GameObject row = Prefab("Prefabs/Room/RoomItem");
		Wire(row.AddComponent<RoomListItem>());
		Click(row, row, "JoinRoom");

		GameObject create = Prefab("Prefabs/UI/UI_CreateRoomConfirm");
		UI_CreateRoomConfirm picker = create.AddComponent<UI_CreateRoomConfirm>();
		picker.m_goldIcon = Child(Child(create, "Frame"), "m_goldIcon", typeof(UISprite));
		picker.roomdateArray = new UI_CreateRoomConfirm.RoomDate[5];
		for (int i = 0; i < 5; i++)
			picker.roomdateArray[i] = new UI_CreateRoomConfirm.RoomDate { str_RoomIconName = "Icon" + i, roomPlayerCount = i < 2 ? 4 : 6 };
		Wire(picker);
		foreach (string fn in new[] { "OnCallBackLeftButton", "OnCallBackRightButton", "OnCallBackConfirm", "OnCallBackCancel" })
			Button(create, fn, create, fn);

		GameObject card = Prefab("Prefabs/Room/PlayerInfo");
		cls_PlayerInfoShow show = card.AddComponent<cls_PlayerInfoShow>();
		show.m_PlayerAniClip = new AnimationClip();
		show.vec_LocalScale = Vector3.one;
		Wire(show);

		Action<string> hostBuilder = Engine.SceneBuilder;
		Engine.SceneBuilder = scene => { if (scene == "PlayerRoom") BuildPlayerRoom(); else hostBuilder(scene); };
	}

	static void FriendItem(string path, string onClick)
	{
		GameObject item = Prefab(path);
		Wire(item.AddComponent<FriendItem>());
		Click(item, item, onClick);
	}

	static void Click(GameObject go, GameObject target, string fn)
	{
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = fn;
	}

	/// <summary>The PlayerRoom scene: PlayerRoomManager with 8 seats (seat, lock, seat button, seat sprite), ready/cancel/back buttons and the countdown label.</summary>
	public static void BuildPlayerRoom()
	{
		GameObject go = new GameObject("PlayerRoomManager");
		go.SetActive(false);
		PlayerRoomManager room = go.AddComponent<PlayerRoomManager>();
		GameObject ready = Button(go, "Button_Ready", go, "CallBackButtonReady");
		GameObject cancel = Button(go, "Button_CancelReady", go, "CallBackButtonCancelReady");
		ready.AddComponent<Animation>();
		cancel.AddComponent<Animation>();
		room.m_GetReadyButton = ready.transform;
		room.m_CancelReadyButton = cancel.transform;
		room.m_buttonCancelReady = cancel.GetComponent<UIButtonMessage>();
		Button(go, "Button_Back", go, "SenceBack");
		room.m_PlayerPositionGO = new GameObject[8];
		room.m_lockGO = new GameObject[8];
		room.m_positionButton = new GameObject[8];
		room.sprite_pision = new UISprite[8];
		for (int i = 0; i < 8; i++)
		{
			room.m_PlayerPositionGO[i] = Child(go, "Seat" + i);
			room.m_lockGO[i] = Child(go, "Lock" + i);
			room.m_lockGO[i].SetActive(false);
			room.m_positionButton[i] = Button(go, "Button_Seat" + i, go, "CallBackRequestToPosition" + i);
			room.m_positionButton[i].AddComponent<UISprite>();
			room.sprite_pision[i] = Child(go, "SeatSprite" + i, typeof(UISprite)).GetComponent<UISprite>();
		}
		room.m_CountTimeGO = new GameObject[] { Child(go, "CountTime", typeof(UILabel)) };
		Wire(room);
		go.SetActive(true);
	}

	/// <summary>Gives the character bundle's empty panda the body and the bones the seat card's avatar is built on.</summary>
	public static void PandaSkeleton()
	{
		GameObject panda = (GameObject)AssetLoadManager.GetThis().hash_SceneResources["An_Panda_Empty_01"];
		Path(panda, "Ca_Panda_Body_01").AddComponent<Renderer>();
		foreach (string p in GameTest.PandaEquipPoints)
			Path(panda, p);
		Path(panda, "Bip01/Bip01 Prop1/objBox01");
	}

	static GameObject Path(GameObject root, string path) { return GameTest.PathUnder(root, path); }
}
