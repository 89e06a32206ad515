// Shop jobs: open and browse, try on, buy one, buy what is worn, top-up, equip and leave,
// use an item. Each starts at the game's own handler; the server stand-in gets the replies.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// The 1/101 reply used when the catalogue is already loaded: version 0 and an empty list, so
	/// the preloaded catalogue stays in place.
	/// </summary>
	const string NoVersion = "{\"shopVersion\":0,\"left\":0,\"list\":[]}";

	public ShopTests()
	{
		// The shop's catalogue and plan table are static: start each test without them.
		ShopUI.ReleaseShopList();
		// equipList is private and static, with no public reset, so reflection clears it.
		typeof(ShopUI).GetField("equipList", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	public override void Dispose()
	{
		string errors;
		// Errors are gathered before base.Dispose, so teardown's own logs are not counted; the
		// lock guards the log while other threads may still write to it.
		lock (Engine.Logs) errors = string.Join("\n", Engine.Logs.Where(l => l.StartsWith("Error")));
		base.Dispose();
		ShopUI.ReleaseShopList();
		// The assertion comes last, so the static shop list is released even when it fails.
		Assert.True(errors == "", errors);	// no script threw along the way
	}

	/// <summary>Logs in as guest (keeping the preloaded catalogue when asked: the server then reports no newer shop
	/// version), answers 1/104 with the worn ids, asks the hall for the shop and runs until its rows are listed.</summary>
	ShopUI OpenShop(bool preloaded = false, string worn = "0,0", string owned = "10001")
	{
		if (preloaded) server.SetReply("1", "101", NoVersion);
		// Each owned id becomes a bag row with propNum 2, the count the refused-use test expects
		// to stay.
		server.SetReply("1", "103", "{\"list\":[" + string.Join(",", owned.Split(',').Select(id => "{\"animalId\":1,\"propId\":" + id + ",\"propNum\":2,\"overDate\":\"\",\"lt\":0}")) + "]}");
		server.SetReply("1", "104", "{\"animalId\":1,\"equips\":[" + Equips(worn) + "],\"planId\":0}");
		HallManager hall = LoginAsGuest();
		ShopScreens.Register();
		hall.m_ShoppingMall = null;	// the host's Wire gives every GameObject field a child; the scene has no shop yet
		hall.CallBackRequestShoppingList();
		// Waits up to 5 s for the shop to exist and list at least one row; Log() becomes the
		// failure message.
		Assert.True(Engine.RunUntil(() => GameObject.Find("UIShop(2D)") && Names(Shop().uiShopPlaneGO).Length > 0, 5), Log());
		Engine.Run(0.2f);
		return Shop();
	}

	static ShopUI Shop() { return GameObject.Find("UIShop(2D)").GetComponent<ShopUI>(); }

	// The 13 slot ids: the given leading ones, the rest 0.
	static string Equips(string leading)
	{
		string[] ids = leading.Split(',');
		// Example: "1002,1001" gives 1002,1001 and eleven zeros, 13 ids in all; any past 13 are
		// dropped.
		return string.Join(",", Enumerable.Range(0, 13).Select(i => i < ids.Length ? ids[i] : "0"));
	}

	static ShopUIItemButton[] Rows(GameObject plane) { return plane.GetComponentsInChildren<ShopUIItemButton>(); }
	static string[] Names(GameObject plane) { return Rows(plane).Select(r => Text(r.m_propName)).ToArray(); }
	static string Text(GameObject go) { return go.GetComponent<UILabel>().text; }

	/// <summary>
	/// Single fails the test when a name has no row or more than one.
	/// </summary>
	static ShopUIItemButton Row(GameObject plane, string item) { return Rows(plane).Single(r => Text(r.m_propName) == item); }
	static UI_ShopPurchaseConfirm Dialog() { return (UI_ShopPurchaseConfirm)UnityEngine.Object.FindObjectsOfType(typeof(UI_ShopPurchaseConfirm)).Single(); }
	static void Confirm()
	{
		Dialog().m_confirmButton.SendMessage("OnClick");
		Engine.Step();
	}

	static Animal Me() { return cls_PlayerData.GetPlayerData().GetMyAnimal(); }

	// The args of each 1/<action> request the server got, comma-joined.
	string[] Sent(string action)
	{
		return server.Received.Where(r => r.Module == "1" && r.Action == action).Select(r => string.Join(",", r.Args)).ToArray();
	}

	static void Press(GameObject plane, string item, string button)
	{
		Row(plane, item).transform.Find(button).gameObject.SendMessage("OnClick");
		Engine.Step();
	}

	static void Press(string button)
	{
		Click("UIShop(2D)/" + button);
		Engine.Step();
	}

	/// <summary>
	/// The shop model's first child is the dressed body; the hat is looked for under its head bone.
	/// </summary>
	static Transform Body(ShopUI ui) { return ui.m_playerGO.transform.GetChild(0); }
	static bool WearsHat(Transform body) { return body.Find(ShopScreens.Head + "/guadian_maozi/Eq_Hat_01") != null; }

	[Fact]
	public void OpeningTheShopListsTheCatalogueAndDressesTheModel()
	{
		ShopUI ui = OpenShop(worn: "1002,1001");

		Assert.Equal(new[] { "Chef Hat", "Panda Suit", "Loudspeaker" }, Names(ui.uiShopPlaneGO));
		// Opening the shop asks 1/104 once, with the argument "0".
		Assert.Equal(new[] { "0" }, Sent("104"));
		Assert.Equal("Ca_Panda_Cloth_01", Body(ui).Find("Ca_Panda_Body_01").renderer.material.mainTexture.name);
		Assert.True(WearsHat(Body(ui)));
		// The worn hat and suit fill the first two of the four bonus labels; the other two stay
		// empty.
		Assert.Equal(new[] { "极速+5%", "平衡+10%", "", "" }, ui.label_perp.Select(l => l.text));
	}

	[Theory]
	[InlineData(0, enum_PurchasePlatform.充值平台_apple, "Chef Hat,Panda Suit,Loudspeaker,Double EXP Card")]
	[InlineData(1, enum_PurchasePlatform.充值平台_apple, "Chef Hat,Panda Suit")]
	[InlineData(5, enum_PurchasePlatform.充值平台_apple, "60 Panda Coins")]
	[InlineData(5, enum_PurchasePlatform.充值平台_dalderix, "")]
	public void PageTabsListTheItemsFlaggedForThePage(int page, enum_PurchasePlatform platform, string names)
	{
		ShopUI ui = OpenShop(preloaded: true);
		// The platform is set after opening, and only the tab click reads it: page 5 lists the
		// coin pack for one platform and nothing for the other.
		GlobalController.GetThis().purchacePlatform = platform;

		ui.checkBoxShopGO[page].SendMessage("OnClick");
		Engine.Run(0.2f);

		Assert.Equal(names, string.Join(",", Names(ui.uiShopPlaneGO)));
	}

	[Fact]
	public void TryingOnChangesOnlyThePreviewAndASecondTryTakesItOff()
	{
		ShopUI ui = OpenShop(preloaded: true);

		Press(ui.uiShopPlaneGO, "Chef Hat", "Button_Try");
		Assert.True(WearsHat(Body(ui)));
		Assert.Equal("极速+5%", ui.label_perp[0].text);
		// Trying on changes only the preview; the saved outfit keeps 0 in slot 1.
		Assert.Equal(0, ui.GetMyEquip().equips[1]);

		Press(ui.uiShopPlaneGO, "Chef Hat", "Button_Try");
		Assert.Equal(0, ui.m_CurrentEquip[1]);
		Assert.False(WearsHat(Body(ui)));
		Assert.Equal("", ui.label_perp[0].text);
		// Neither a buy nor an equip request is sent.
		Assert.Empty(Sent("102").Concat(Sent("105")));
	}

	[Fact]
	public void BuyingOneSendsTheOrderAndWearsWhatTheServerSold()
	{
		ShopUI ui = OpenShop();
		// 700003 is the result these tests treat as success: the hat is worn after it.
		server.SetReply("1", "102", "{\"result\":700003,\"propId\":[1001],\"leftYb\":100,\"leftJb\":500}");

		Press(ui.uiShopPlaneGO, "Chef Hat", "m_button");
		UI_ShopPurchaseConfirm dialog = Dialog();
		Assert.Equal("Chef Hat", Text(dialog.m_propName));
		Assert.Equal("500", Text(dialog.m_goldNumber));
		Confirm();

		// A purchase makes the client fetch the bag again, hence the second 1/103.
		Assert.True(Engine.RunUntil(() => Sent("103").Length == 2 && Shown() != "", 5), Log());
		// The order is the prop id followed by a count of 1.
		Assert.Equal(new[] { "1001,1" }, Sent("102"));
		Assert.Equal("[box] 购买成功 \n", Shown());
		Assert.Equal(1001, ui.GetMyEquip().equips[1]);
		Assert.True(WearsHat(Body(ui)));
	}

	[Fact]
	public void AFailedPurchaseShowsTheReasonAndWearsNothing()
	{
		ShopUI ui = OpenShop();
		server.SetReply("1", "102", "{\"result\":700006,\"propId\":[1001],\"leftYb\":100,\"leftJb\":1000}");

		Press(ui.uiShopPlaneGO, "Chef Hat", "m_button");
		Confirm();

		Assert.True(Engine.RunUntil(() => Shown() != "", 5), Log());
		Engine.Run(0.2f);
		Assert.Equal("[box] 金币不够 \n", Shown());
		Assert.Equal(0, ui.GetMyEquip().equips[1]);
		// A failed purchase does not refetch the bag, so only the opening 103 was sent.
		Assert.Single(Sent("103"));
	}

	/// <summary>
	/// In row one 455 gold against the 500 price leaves 45 short, the amount the prompt names.
	/// </summary>
	[Theory]
	[InlineData("Chef Hat", 455, 5, "还差45金币，是否用5熊猫币兑换50个金币购买")]
	[InlineData("Chef Hat", 100, 10, "金币不够,熊猫币不够请充值")]
	[InlineData("Panda Suit", 1000, 5, "熊猫币不够，请充值兑换熊猫币")]
	[InlineData("Loudspeaker", 1000, 100, "您已经购买了此物品,是否需要重复购买？")]
	public void ThePurchasePromptTellsWhatStandsInTheWay(string item, int jb, int yb, string prompt)
	{
		ShopUI ui = OpenShop();
		Me().jb = jb;
		Me().yb = yb;

		Press(ui.uiShopPlaneGO, item, "m_button");

		Assert.Equal(prompt, Text(Dialog().m_propName));
	}

	[Fact]
	public void BuyingWhatIsWornTotalsItAndSendsTheIds()
	{
		OpenShop(worn: "1002,1001");

		Press("Button_BuyMyEquip");
		UI_ShopPurchaseConfirm dialog = Dialog();
		Assert.Equal("确定购买你身上穿的装备？只会支付您没购买过的装备。", Text(dialog.m_propName));
		// The worn hat and suit are totalled across the two currencies, 500 and 10.
		Assert.Equal("500", Text(dialog.m_goldNumber));
		Assert.Equal("10", Text(dialog.m_goldNumber2));
		Confirm();

		Assert.True(Engine.RunUntil(() => Sent("110").Length > 0, 5), Log());
		Assert.Equal(new[] { "1002,1001" }, Sent("110"));
	}

	[Theory]
	[InlineData("0,0", "10001", 1000, 100, "您身上没有需要购买的装备。", "")]
	[InlineData("1002,1001", "10001,1001", 1000, 100, "确定购买你身上穿的装备？只会支付您没购买过的装备。", "1002")]
	[InlineData("1002,1001", "10001", 400, 100, "金币不够,请用熊猫币兑换金币", "1002,1001")]
	[InlineData("1002,1001", "10001", 1000, 5, "熊猫币不够，请充值兑换熊猫币", "1002,1001")]
	public void BuyingWhatIsWornLeavesOutOwnedItemsAndWarnsOfShortMoney(string worn, string owned, int jb, int yb, string prompt, string sent)
	{
		// Owned items are left out of the order: owning 1001 leaves only 1002 to send, and wearing
		// nothing sends nothing; short money changes the prompt, yet confirming still sends both
		// ids.
		OpenShop(worn: worn, owned: owned);
		Me().jb = jb;
		Me().yb = yb;

		Press("Button_BuyMyEquip");
		Assert.Equal(prompt, Text(Dialog().m_propName));
		Confirm();
		Engine.RunUntil(() => Sent("110").Length > 0, 5);

		Assert.Equal(sent, string.Join("|", Sent("110")));
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(UI_ShopPurchaseConfirm)));
	}

	[Theory]
	[InlineData(null, "[box] 充值失败 \n", false)]	// the server stand-in's own answer: unpaid
	[InlineData("{\"result\":700010,\"propId\":null,\"leftYb\":160,\"leftJb\":1000}", "[box] 充值成功 \n", false)]
	[InlineData("", "", true)]	// no answer: the order stays saved
	public void TopUpSendsTheSignedOrderAndShowsTheServersAnswer(string reply, string shown, bool orderKept)
	{
		ShopUI ui = OpenShop();
		if (reply != null) server.SetReply("1", "112", reply == "" ? new string[0] : new[] { reply });
		ui.checkBoxShopGO[5].SendMessage("OnClick");
		Engine.Run(0.2f);

		Press(ui.uiShopPlaneGO, "60 Panda Coins", "m_button");

		string order = Path.Combine(dataFolder, "PurchaseInfo.ini");
		Assert.True(Engine.RunUntil(() => Sent("112").Length > 0 && Shown() == shown && File.Exists(order) == orderKept, 5), Log());
		Assert.Equal(new[] { "20001" }, Sent("111"));
		// The signature is the lower-case hex MD5 of "0", the key constant and "0", in ASCII.
		string sign = Convert.ToHexString(MD5.HashData(Encoding.ASCII.GetBytes("0" + RandomBuyKey.SECRECT_BUY_KEY + "0"))).ToLowerInvariant();
		Assert.Equal(new[] { sign + ",1" }, Sent("112"));
		// With no answer, the order saved in PurchaseInfo.ini keeps its order id of 1.
		if (orderKept) Assert.Contains("\"oId\":1", File.ReadAllText(order));
	}

	[Fact]
	public void EquippingFromTheBagAndLeavingSavesTheOutfitAndRedrawsTheHall()
	{
		ShopUI ui = OpenShop(owned: "10001,1001");
		HallPlayerSelect stage = ShopScreens.BuildStage();
		server.SetReply("1", "105", "{\"animalId\":1,\"equips\":[" + Equips("0,1001") + "],\"planId\":0}");

		Press("Button_Bag");
		Assert.Equal("装备", Text(Row(ui.uiPackagePlaneGO, "Chef Hat").m_EquipOrUnEquipLabel));
		// Equipping from the bag flips the row's label and dresses the model at once, but the
		// outfit is saved only when the shop is left.
		Press(ui.uiPackagePlaneGO, "Chef Hat", "Button_Equip");
		Assert.Equal("卸载", Text(Row(ui.uiPackagePlaneGO, "Chef Hat").m_EquipOrUnEquipLabel));
		Assert.True(WearsHat(Body(ui)));
		Press("Button_Return");

		Assert.True(Engine.RunUntil(() => Me().elist[0].equips[1] == 1001, 5), Log());
		// Leaving sends the 13 slot ids plus the plan id, 0; the reply updates my animal, and the
		// hall's stage is redrawn with the hat.
		Assert.Equal(new[] { Equips("0,1001") + ",0" }, Sent("105"));
		Assert.Equal(1001, Me().equips[1]);
		Assert.True(WearsHat(stage.m_playerGO.transform.GetChild(0)));
		Assert.Null(GameObject.Find("UIShop(2D)"));
	}

	[Fact]
	public void UnequippingFromTheBagSavesThePlanDefault()
	{
		ShopUI ui = OpenShop(worn: "0,1001", owned: "10001,1001");

		Press("Button_Bag");
		Press(ui.uiPackagePlaneGO, "Chef Hat", "Button_Equip");
		Assert.Equal("装备", Text(Row(ui.uiPackagePlaneGO, "Chef Hat").m_EquipOrUnEquipLabel));
		Assert.False(WearsHat(Body(ui)));
		Press("Button_Return");

		Assert.True(Engine.RunUntil(() => Sent("105").Length > 0, 5), Log());
		// Taking the hat off and leaving sends 13 zeros and the plan id.
		Assert.Equal(new[] { Equips("0") + ",0" }, Sent("105"));
	}

	[Theory]
	[InlineData(700003, 1, "剩余：1个", "经验加成:100%")]
	[InlineData(700003, 0, null, "经验加成:100%")]	// the last one used: gone from the bag
	[InlineData(700013, 1, "剩余：2个", "")]	// refused: nothing changes
	public void UsingAnItemSendsItAndTheReplyUpdatesBuffsAndTheBag(int result, int left, string count, string buff)
	{
		ShopUI ui = OpenShop(preloaded: true, owned: "30001");
		// The reply sets the bag count from left and the time buff from tb; a refused result
		// changes neither.
		server.SetReply("1", "106", "{\"result\":" + result + ",\"propId\":30001,\"left\":" + left + ",\"tb\":[{\"bi\":1,\"p\":1}]}");
		Press("Button_Bag");
		Assert.Equal("使用", Text(Row(ui.uiPackagePlaneGO, "Double EXP Card").m_EquipOrUnEquipLabel));

		Press(ui.uiPackagePlaneGO, "Double EXP Card", "m_button");

		Assert.True(Engine.RunUntil(() => Shown() != "", 5), Log());
		Assert.Equal(new[] { "30001" }, Sent("106"));
		// The message box shows the result cast to ShopException.
		Assert.Equal("[box]  " + (ShopException)result + "\n", Shown());
		// With left 0 the row is gone, so SingleOrDefault gives null; when refused the count stays
		// at the 2 from the bag reply.
		Assert.Equal(count, Rows(ui.uiPackagePlaneGO).Where(r => Text(r.m_propName) == "Double EXP Card").Select(r => Text(r.m_goldNumber)).SingleOrDefault());
		Assert.Equal(buff, ui.label_timeBuff[0].text);
	}
}
