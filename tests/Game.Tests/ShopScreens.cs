// Screen builders for the shop tests (scenes and prefabs are not in the repository): UIShop(2D) with
// its tabs, panels and buttons, the list rows, the purchase dialog and the preview prefabs; the panda
// body and head that the shop dresses (put in the character bundle's table in place of its blank
// entries); and the hall's character stage (main camera with RotationCameraTest) that 1/105 redraws.
using System.Linq;
using UnityEngine;
using static Host.Scenes;

public static class ShopScreens
{
	public const string Head = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 Head";

	/// <summary>Registers the shop's prefabs and puts the panda body and head into the loaded character bundle's table.</summary>
	public static void Register()
	{
		GameObject shop = Prefab("Prefabs/Shop/UIShop(2D)");
		ShopUI ui = shop.AddComponent<ShopUI>();
		Child(shop, "Camera");
		ui.m_PlayerAniClip = new AnimationClip();
		ui.vec_LocalScale = Vector3.one;
		ui.uiShopPlaneGO = Child(shop, "ShopPlane", typeof(UIPanel));
		ui.uiPackagePlaneGO = Child(shop, "PackagePlane", typeof(UIPanel));
		ui.m_shopDraggablePanel = Child(shop, "ShopDrag", typeof(UIDraggablePanel));
		ui.m_packegeDraggablePanel = Child(shop, "PackageDrag", typeof(UIDraggablePanel));
		ui.label_timeBuff = Enumerable.Range(0, 2).Select(i => Child(shop, "Buff" + i, typeof(UILabel)).GetComponent<UILabel>()).ToArray();
		ui.label_perp = Enumerable.Range(0, 4).Select(i => Child(shop, "Perp" + i, typeof(UILabel)).GetComponent<UILabel>()).ToArray();
		ui.checkBoxShopGO = Tabs(shop, "ShopTab");
		ui.checkBoxPackageGO = Tabs(shop, "PackageTab");
		ui.shopRootGO = Child(shop, "ShopRoot");
		ui.packageRootGO = Child(shop, "PackageRoot");
		ui.gotoShopOrPackageButtonGO = Button(shop, "Button_Bag", shop, "OnCallBackGotoPackegeOrGotoShop");
		Child(ui.gotoShopOrPackageButtonGO, "Label", typeof(UILabel));
		Button(shop, "Button_BuyMyEquip", shop, "CallBackBuyMyEquip");
		Button(shop, "Button_Return", shop, "OnCallBackReturn");

		foreach (string row in new[] { "ShopItem", "ShopItem2", "PropItem", "PropItem2" }) Row("Prefabs/Shop/" + row);

		GameObject dialog = Prefab("Prefabs/Shop/UI_purchaseConfirm");
		UI_ShopPurchaseConfirm confirm = dialog.AddComponent<UI_ShopPurchaseConfirm>();
		confirm.m_confirmButton = Button(dialog, "Button_Confirm", dialog, "OnCallBackBuyEquip");
		confirm.m_goldIcon = Child(dialog, "m_goldIcon", typeof(UISprite));
		confirm.m_goldIcon2 = Child(dialog, "m_goldIcon2", typeof(UISprite));
		Wire(confirm);

		Prefab("Prefabs/Shop/ShopPlayerShow").AddComponent<cls_PlayerInfoShow>().m_PlayerAniClip = new AnimationClip();
		Prefab("Prefabs/Shop/shopCard").AddComponent<UISprite>();

		GameObject body = Prefab("Bundle/An_Panda_Empty_01");
		body.AddComponent<Animation>();
		Path(body, "Ca_Panda_Body_01").AddComponent<SkinnedMeshRenderer>();
		foreach (string point in GameTest.PandaEquipPoints) Path(body, point);
		Path(body, "Bip01/Bip01 Prop1/objBox01");
		GameObject head = Prefab("Bundle/An_Panda_Head");
		SkinnedMeshRenderer skin = head.AddComponent<SkinnedMeshRenderer>();
		skin.bones = new[] { Path(head, Head).transform };
		skin.sharedMesh = new Mesh();
		head.AddComponent<GetHeadMeshRender>().skr = skin;
		head.AddComponent<MegaMorph>();
		head.AddComponent<MegaModifyObject>();
		AssetLoadManager.GetThis().hash_SceneResources["An_Panda_Empty_01"] = body;
		AssetLoadManager.GetThis().hash_SceneResources["An_Panda_Head"] = head;
	}

	/// <summary>The hall's character stage: a main camera with RotationCameraTest aimed at one character.</summary>
	public static HallPlayerSelect BuildStage()
	{
		GameObject players = new GameObject("Players");
		GameObject player = Child(players, "Player0");
		player.SetActive(false);
		HallPlayerSelect select = player.AddComponent<HallPlayerSelect>();
		select.m_PlayerAniClip = select.ani_Stay = select.ani_SelectBefore1 = select.ani_SelectBefore2 = select.ani_SelectBefore3 =
			select.ani_SelectBefore4 = select.ani_Selected = select.ani_Selected2 = select.ani_Selected3 = select.ani_Selected4 = select.ani_UnSelect = new AnimationClip();
		player.SetActive(true);
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<RotationCameraTest>().m_Target = players.transform;
		return select;
	}

	// A list row: buy, try-on and equip buttons that call the row's handlers, and its labels.
	static void Row(string path)
	{
		GameObject row = Prefab(path);
		ShopUIItemButton item = row.AddComponent<ShopUIItemButton>();
		item.m_button = Button(row, "m_button", row, "OnCallBackBuyEquip");
		item.m_button.AddComponent<UILabel>();
		Button(row, "Button_Try", row, "OnCallBackTryEquip");
		item.m_EquipOrUnEquipLabel = Child(Button(row, "Button_Equip", row, "OnCallBackEquipOrUnEquip"), "Label", typeof(UILabel));
		item.m_goldIcon = Child(row, "m_goldIcon", typeof(UISprite));
		Wire(item);
	}

	// Six radio tabs that tell the shop (OnActivate) when one is checked; the first starts checked.
	static GameObject[] Tabs(GameObject shop, string name)
	{
		GameObject root = Child(shop, name + "s");
		return Enumerable.Range(0, 6).Select(i =>
		{
			UICheckbox box = Child(root, name + i, typeof(UICheckbox)).GetComponent<UICheckbox>();
			box.radioButtonRoot = root.transform;
			box.eventReceiver = shop;
			box.startsChecked = i == 0;
			return box.gameObject;
		}).ToArray();
	}

	static GameObject Path(GameObject root, string path) { return GameTest.PathUnder(root, path); }
}
