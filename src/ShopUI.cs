/*
 * Runs a shop-and-bag screen built around a panda preview model. It loads a commodity catalogue,
 * either from a cached JSON file or from a preloaded string, into static tables. It builds
 * scrolling grids of item rows for the selected tab, and dresses avatars by instantiating prefabs
 * at thirteen named bone attachment points. The slots being worn live in myEquip.equips and
 * m_CurrentEquip, indexed by slot (a commodity's showType). Each change reruns UpdateMyProperty, a
 * static UpdateToMyEquip overload and ResetAnimationInShop, in that order. Start builds the
 * preview and schedules IntialShopElement 0.3 s later; the static helpers need no ShopUI instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using System.IO;

/// <summary>
/// Start needs a child named "Camera", and the Inspector must supply the animation clip, at least
/// four label_perp entries and one checkbox per page for the shop and for the bag.
/// </summary>
public class ShopUI : MonoBehaviour
{
	/// <summary>
	/// Sets the size of both grid arrays and of the per-page row counters, so every checkbox index
	/// used as a page ID must be below this value.
	/// </summary>
	public int i_TypeCount = 6;	//页数量

	public GameObject m_shopDraggablePanel;
	public GameObject m_packegeDraggablePanel;
	public GameObject m_playerGO;

	/// <summary>
	/// Vertical spacing between rows: row n sits at local y = -n × 130, so the fourth row (n = 3)
	/// is at -390.
	/// </summary>
	private int detalY = 130;

	public System.Collections.Hashtable propItemHashTable = new System.Collections.Hashtable ();//玩家列表hashtable

	/// <summary>
	/// Indexed by buff position in the player's buff list; buffs beyond this array's length are not
	/// shown.
	/// </summary>
	public UILabel[] label_timeBuff;
	/// <summary>
	/// UpdateMyProperty writes entries 0 to 3, one per attribute total, so this array needs at
	/// least four labels.
	/// </summary>
	public UILabel[] label_perp;

	/// <summary>
	/// Captured from the body mesh in Start and put back on the body slot when a purchase leaves
	/// slot 0 at zero.
	/// </summary>
	public Texture origPandaTex;

	/// <summary>
	/// Equipment message stored by SetMyEquip; BuySuccessAndEquip writes into its equips array, so
	/// SetMyEquip must run before any purchase is applied.
	/// </summary>
	private MSG_MyEquipment myEquip;
	
	/// <summary>
	/// A separate clone of the received equips, which the purchase paths keep in step with
	/// myEquip.equips slot by slot.
	/// </summary>
	public int[] m_CurrentEquip;
	/// <summary>
	/// Number of attachment points that GetEquipPoints and GetEquipPointsParent return; slot
	/// indices run from 0 to 12.
	/// </summary>
	public static int i_countEquip = 13;
	
	/// <summary>
	/// Refilled from the current preview model by ResetAnimationInShop and by the by-ref overload
	/// of UpdateToMyEquip; index i is the bone for slot i, and index 0 is the body mesh itself.
	/// </summary>
	public GameObject[] equipment_Point; // 13个 13个装备点的  
	/// <summary>
	/// The object now shown at each slot. Entry 0 refers to the body mesh rather than a spawned
	/// child, so the clearing loops forget it instead of destroying it.
	/// </summary>
	public GameObject[] current_PointEquipment;  //13个 当前装备挂点
	
	/// <summary>
	/// Last tab drawn in each view; OnActivate compares against these so that a grid is rebuilt
	/// only when the selected tab changes.
	/// </summary>
	private int i_CurrentShopCheckBoxID = 0;
	private int i_CurrentPackageCheckBoxID = 0;
	
	public GameObject playerGO;
	public GameObject uiShopPlaneGO;	//商城滚动盘
	public GameObject uiPackagePlaneGO;	//包裹滚动盘
	public GameObject[] checkBoxShopGO;	//复选框
	public GameObject[] checkBoxPackageGO;	//复选框
	/// <summary>
	/// Catalogue keyed by propId with MSG_Commodity values; shared statically and refilled lazily
	/// by GetShopPropHashTable whenever it is null or empty.
	/// </summary>
	private static System.Collections.Hashtable shopCommodityHashTable = new System.Collections.Hashtable();		//商品hashTable
	/// <summary>
	/// Keeps the catalogue's order from the JSON, which ShowShopPage uses for row order while the
	/// hashtable serves lookups by id.
	/// </summary>
	private static List<MSG_Commodity> shopCommodityList = new List<MSG_Commodity>();		//商品列表
	private static MSG_Commodity currentPurchase = null;	//当前购买商品
	/// <summary>
	/// Default equipment per plan, indexed [planId][slot]; it is set as a side effect of loading
	/// the catalogue, and is null until then.
	/// </summary>
	private static int[][] equipList ;	//装备栏目
	/// <summary>
	/// Row of equipList used when equipment is reset to defaults; taken from the server message in
	/// SetMyEquip.
	/// </summary>
	public static int planId = 0;
	private static string str_randomKey = null;

	/// <summary>
	/// One grid object per page; after a redraw, only the entry for the page being shown is
	/// non-null.
	/// </summary>
	private GameObject[] uiShopGridArray;		//商城表格
	private GameObject[] uiPackageGridArray;	//包裹表格
	/// <summary>
	/// For each page, x records the plane's local y and y records the panel's clip-range y at
	/// initialisation.
	/// </summary>
	private Vector2[] vec2_ShopPlanePosition;
	private Vector2[] vec2_PackagePlanePosition;

	/// <summary>
	/// Rows placed per page; the array is recreated on every draw, so only the drawn page's entry
	/// counts.
	/// </summary>
	private int[] gridShopCount;
	private int[] gridPackageCount;

	public GameObject gotoShopOrPackageButtonGO;

	public GameObject shopRootGO;
	public GameObject packageRootGO;

	/// <summary>
	/// Stays false until IntialShopElement runs, so checkbox events during the 0.3 s startup delay
	/// cause no redraw.
	/// </summary>
	private bool isActiveCheckBox = false;
	
	public AnimationClip m_PlayerAniClip;
	public Vector3 vec_LocalScale;
	public Vector3 vec_LocalPosition;

    /// <summary>
    /// Tells which root is visible and which checkbox set OnActivate reads;
    /// OnCallBackGotoPackegeOrGotoShop flips it.
    /// </summary>
    private bool isInShopUI = true;

	/// <summary>
	/// Scans the checkboxes of the visible view and redraws the page of each checked tab whose
	/// index differs from the remembered one, then remembers that index.
	/// </summary>
	void OnActivate()
	{
		if (!isActiveCheckBox) {
			return;		
		}

        if (isInShopUI)
        {
            // The grid arrays are null until Start (shop) or IntialPackageGrid (bag) allocate
            // them, so early events are ignored.
            if (uiShopGridArray == null) { return; }
            else if (uiShopGridArray.Length > 0)
            {
                for (int i = 0; i < checkBoxShopGO.Length; i++)
                {
                    if (checkBoxShopGO[i].GetComponent<UICheckbox>().isChecked)
                    {
                        // Rechecking the tab already shown does nothing: with tab 2 current,
                        // checkbox 2 being checked skips the rebuild.
                        if (i_CurrentShopCheckBoxID != i)
                        {
                            i_CurrentShopCheckBoxID = i;
                            ShowShopPage(i);
                        }
                    }
                }
            }
        }
        else
        {
            if (uiPackageGridArray == null) { return; }
            else if (uiPackageGridArray.Length > 0)
            {
                for (int i = 0; i < checkBoxPackageGO.Length; i++)
                {
                    if (checkBoxPackageGO[i].GetComponent<UICheckbox>().isChecked)
                    {
                        if (i_CurrentPackageCheckBoxID != i)
                        {
                            i_CurrentPackageCheckBoxID = i;
                            ShowPackagePage(i);
                        }
                    }
                }
            }
        }
	}

	//得到默认的装备列表
	public static int[][] GetDefultEquipList()
	{
		// Null until LoadShopList or ReadShopList has run once, because the default plans come
		// from the catalogue file.
		return equipList;
	}

	//得到商城物品列表
	public static System.Collections.Hashtable  GetshopCommodityHashTable ()
	{ 
		return	shopCommodityHashTable;  
	}

	/// <summary>
	/// Takes the server's equipment, keeps the message, copies planId and clones equips. It then
	/// refreshes the attribute labels, rebuilds the preview model and restarts its animation. The
	/// order matters: the rebuild replaces the model, and ResetAnimationInShop must then attach the
	/// clip to the new model and collect its attachment points.
	/// </summary>
	public void SetMyEquip(MSG_MyEquipment  myEquip)
	{
        print("SetMyEquip");
        this.myEquip = myEquip;
        planId = myEquip.planId;
        m_CurrentEquip = (int[])(myEquip.equips.Clone());
		UpdateMyProperty ();
		ShopUI.UpdateToMyEquip (m_playerGO,current_PointEquipment,ref equipment_Point,myEquip.equips);

		ResetAnimationInShop ();
	}
	
	/// <summary>
	/// Applies a bought commodity to the preview. showType is the target slot, and a negative
	/// showType leaves everything unchanged. An ordinary item writes its propId into that slot of
	/// both arrays, so showType 4 with propId 2003 sets equips[4] = 2003. showType 100 marks a set:
	/// all slots first return to the plan's defaults, and then each listed part overlays its own
	/// slot.
	/// </summary>
	public void BuySuccessAndEquip (int propID)
	{
		if (shopCommodityHashTable != null) {
			if (shopCommodityHashTable.ContainsKey (propID)) {
				MSG_Commodity commidy = (MSG_Commodity)shopCommodityHashTable [propID];
				int showtype = commidy.showType;
				if (showtype >= 0) {
					if (showtype != 100) {
						myEquip.equips [showtype] = m_CurrentEquip [showtype] = commidy.propId;
					}
					// For the body slot, a zero entry puts the original panda texture back on the
					// body mesh.
					if (showtype == 0) {
						if (m_CurrentEquip [showtype] == 0) {
							equipment_Point [showtype].renderer.material.mainTexture = origPandaTex;
						}
					} else if (showtype == 100) {
						// Every slot is reset from GetDefultEquipList()[planId], so that plan row
						// must be at least as long as m_CurrentEquip.
						for (int i = 0; i < m_CurrentEquip.Length; i++) {
							myEquip.equips [i] = m_CurrentEquip [i] = GetDefultEquipList () [planId] [i]; 
							current_PointEquipment [0] = equipment_Point [0];
						}
					
						// Each part listed in propExpress.propInfo is looked up in the catalogue;
						// parts missing from it or with a negative showType are skipped. For
						// example, parts with showType 1 and 6 fill slots 1 and 6, and the other
						// slots keep their defaults.
						for (int i = 0; i < commidy.propExpress.propInfo.Count; i++) {
							PropInfo prop = commidy.propExpress.propInfo [i];
							System.Collections.Hashtable table = GetshopCommodityHashTable ();
							if (table.Contains (prop.propId)) {
								MSG_Commodity mCommidy = (MSG_Commodity)table [prop.propId];
								print (commidy.propName+"   "+prop.propId +"   "+mCommidy.propName + "  " +    mCommidy.showType +	" "	+	mCommidy.model +	"  "	+	mCommidy.pic);
								if (mCommidy.showType >= 0) {
									myEquip.equips [mCommidy.showType] = m_CurrentEquip [mCommidy.showType] = mCommidy.propId;
								}				
							}
						}
					}	
					print ("aaaaaaaaa");	
					// Same refresh order as SetMyEquip: labels, model rebuild from m_CurrentEquip,
					// then the animation and attachment-point reset.
					UpdateMyProperty ();				
					ShopUI.UpdateToMyEquip (m_playerGO, current_PointEquipment, ref equipment_Point, m_CurrentEquip);
					ResetAnimationInShop ();
				}
			}
		}
	}
	
	//获取随机key放入rpc中 be used to 防止伪造指令
	public void GetRandomKey(MSG_Commodity commodidy)
	{
		// Only sends the propId to the server; no key is returned or stored here.
		cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageGetRandomKey(commodidy.propId);
	}
	
	public MSG_MyEquipment GetMyEquip ()
	{
		return myEquip;
	}
	
	//当商店界面消失调用
	public void OnCallBackReturn ()
	{
		UICamera.ResetEnableCamera ();
		CallBackSendMyEquip ();

		GameObject hallManagerGO = GameObject.Find ("HallManager");
		if (hallManagerGO) {
			hallManagerGO.GetComponent<HallManager>().InitGameHall();
		}

		GlobalController.GetThis ().PlayBGMusic (MUSIC_BG.Background_Hall_Happy_01);
		Destroy (gameObject);
	}
		
	//返回给服务器的装备	
	private void CallBackSendMyEquip ()
	{
		// Sends myEquip as it stands, including any slots changed by BuySuccessAndEquip.
		cls_SmartFoxNetwork.GetSmartFoxNetwork ().SendMessageUpdateMyEquip (myEquip);
	}
	
	/// <summary>
	/// Collects every non-zero equipped id that the player does not own, judged by the network's
	/// m_PropHashTable. When that table is null, all non-zero ids count. For example,
	/// m_CurrentEquip {1001, 0, 2003} with only 1001 owned gives {2003}. It then opens the purchase
	/// confirmation panel with a copy of the preview model and this list.
	/// </summary>
	public void CallBackBuyMyEquip()
	{
		List<int> propIdList = new List<int>();
		for(int i=0;i<m_CurrentEquip.Length;i++)
		{
			if(m_CurrentEquip[i]!=0)
			{
				if(cls_SmartFoxNetwork.GetSmartFoxNetwork().m_PropHashTable==null||!cls_SmartFoxNetwork.GetSmartFoxNetwork().m_PropHashTable.Contains(m_CurrentEquip[i]))
				{
					propIdList.Add(m_CurrentEquip[i]);
				}
			}
		}
		
		// Clones the current preview model (child 0), so the confirmation panel shows the same
		// outfit at 0.4 scale, turned 180 degrees.
		GameObject player = (GameObject)Instantiate(m_playerGO.transform.GetChild(0).gameObject);
		
		GameObject purchasePanel = (GameObject)Instantiate(Resources.Load("Prefabs/Shop/UI_purchaseConfirm"));
		
		UI_ShopPurchaseConfirm shop = purchasePanel.GetComponent<UI_ShopPurchaseConfirm>();
		
		player.transform.parent = shop.m_productPos.transform;
		player.transform.localPosition = new Vector3(0,-0.2f,0);
		player.transform.localScale = 0.4f * Vector3.one;
		player.transform.eulerAngles = new Vector3(0,180,0);
		
		// Plays the clip registered under "stand" by ResetAnimationInShop on the model being
		// copied.
		player.animation.Play("stand");
		shop.Initial(propIdList);
	}

	//按下离开按钮时调用; 打开商城 调用商城隐藏界面 关闭商城调用商城显示界面
	private void OnCallBackGotoPackegeOrGotoShop()
	{
		// Languages other than CN and EN leave the label text empty.
		string inputStr = string.Empty;
        if (isInShopUI)
        {
            // While the shop is visible, the button label shows the shop's name, and the labels
            // swap when the view changes.
            switch (GlobalController.current_Language)
            {
                case Language.CN:
                    inputStr = "商城";
                    break;
                case Language.EN:
                    inputStr = "Shop";
                    break;       
            }
            gotoShopOrPackageButtonGO.transform.FindChild("Label").GetComponent<UILabel>().text = inputStr;
            // The hidden root is parked at y 100000 and the visible one at y 25, instead of being
            // deactivated.
            shopRootGO.transform.localPosition = new Vector3(shopRootGO.transform.localPosition.x, 100000, shopRootGO.transform.localPosition.z); 
            packageRootGO.transform.localPosition = new Vector3(shopRootGO.transform.localPosition.x, 25, shopRootGO.transform.localPosition.z);
            ShowPackagePage(i_CurrentPackageCheckBoxID);
        }
        else
        {
            switch (GlobalController.current_Language)
            {
                case Language.CN:
                    inputStr = "包裹";
                    break;
                case Language.EN:
                    inputStr = "My bag";
                    break;
            }
            gotoShopOrPackageButtonGO.transform.FindChild("Label").GetComponent<UILabel>().text = inputStr;
            shopRootGO.transform.localPosition = new Vector3(shopRootGO.transform.localPosition.x, 25, shopRootGO.transform.localPosition.z);
            packageRootGO.transform.localPosition = new Vector3(shopRootGO.transform.localPosition.x, 100000, shopRootGO.transform.localPosition.z);
            ShowPackagePage(i_CurrentShopCheckBoxID);
        }
		// Flipped only after the roots are moved, so the branch above works on the state from
		// before the toggle.
		isInShopUI = !isInShopUI;
	}

	//更新到默认装备
	private void UpdateToMyEquip()
	{
        myEquip.equips = (int[])equipList[planId].Clone();
        m_CurrentEquip = (int[])equipList[planId].Clone();
        UpdateMyProperty();
		ShopUI.UpdateToMyEquip (m_playerGO,current_PointEquipment,ref equipment_Point,myEquip.equips);
        ResetAnimationInShop();
	}

	public static GameObject GetHeadMesh(GameObject playerGO)
	{
		// Expects the head mesh to be a direct child named "Ca_Panda_Head_01" of the object passed
		// in; a missing child makes the call throw.
		return playerGO.transform.Find ("Ca_Panda_Head_01").gameObject;
	}

	public static GameObject GetHeadBone(GameObject playerGO)
	{
		return 	playerGO.transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 Head").gameObject;
	}

	/// <summary>
	/// Tilts the head by the number of items: the angle is -10 plus 2 per item, capped at 7 items.
	/// Three items give -4, and ten give 4; a null or empty list gives -10. The angle is added to
	/// the bone's current local z rotation, not set absolutely, and currentAngle receives it.
	/// </summary>
	public static void UpdateHeadEngles(GameObject m_headBone,ArrayList m_FoodsList,ref float currentAngle)
	{
		float defaultAngle = -10.0f;
		float targetAngle = defaultAngle;

		if(m_FoodsList != null && m_FoodsList.Count > 0)
		{
			targetAngle = 7 > m_FoodsList.Count? m_FoodsList.Count * 2.0f + defaultAngle:7 * 2.0f + defaultAngle;
		}

		currentAngle = targetAngle;

		m_headBone.transform.localRotation = Quaternion.Euler(m_headBone.transform.localRotation.eulerAngles+new Vector3(0,0,currentAngle));
	}

	//道具挂接点
	public static GameObject[] GetEquipPointsParent(GameObject ParentplayerGO)
	{
		GameObject[] equipment_Point = new GameObject[i_countEquip]; // 13个 挂点
		equipment_Point [0] = ParentplayerGO.transform.GetChild (0).Find ("Ca_Panda_Body_01").gameObject;
		equipment_Point [1] = ParentplayerGO.transform.GetChild (0).Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 Head/guadian_maozi").gameObject;
		equipment_Point [2] = ParentplayerGO.transform.GetChild (0).Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 Head/guadian_bizi").gameObject;
		equipment_Point [3] = ParentplayerGO.transform.GetChild (0).Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 Head/guadian_huxu").gameObject;
		equipment_Point [4] = ParentplayerGO.transform.GetChild (0).Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 Head/guadian_yanjing").gameObject;
		equipment_Point [5] = ParentplayerGO.transform.GetChild (0).Find ("Bip01/Bip01 Pelvis/Bip01 Spine/guadian_lingjie").gameObject;
		equipment_Point [6] = ParentplayerGO.transform.GetChild (0).Find ("Bip01/Bip01 Pelvis/Bip01 Spine/guadian_pifeng").gameObject;
		equipment_Point [7] = ParentplayerGO.transform.GetChild (0).Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 L Clavicle/guadian_zuojian").gameObject;
		equipment_Point [8] = ParentplayerGO.transform.GetChild (0).Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 R Clavicle/guadian_youjian").gameObject;
		equipment_Point [9] = ParentplayerGO.transform.GetChild (0).Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/guadian_zuoshoubi").gameObject;	//左护手
		equipment_Point [10] = ParentplayerGO.transform.GetChild (0).Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/guadian_youshoubi").gameObject; //右护手
		equipment_Point [11] = ParentplayerGO.transform.GetChild (0).Find ("Bip01/Bip01 Pelvis/guadian_zuoyao").gameObject;
		equipment_Point [12] = ParentplayerGO.transform.GetChild (0).Find ("Bip01/Bip01 Pelvis/guadian_youyao").gameObject;

		return equipment_Point;
	}

	//道具挂接点
	public static GameObject[] GetEquipPoints(GameObject playerGO)
	{
		GameObject[] equipment_Point = new GameObject[i_countEquip]; // 13个 挂点
		equipment_Point [0] = playerGO.transform.Find ("Ca_Panda_Body_01").gameObject; //衣服
		equipment_Point [1] = playerGO.transform.Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 Head/guadian_maozi").gameObject;
		equipment_Point [2] = playerGO.transform.Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 Head/guadian_bizi").gameObject;
		equipment_Point [3] = playerGO.transform.Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 Head/guadian_huxu").gameObject;
		equipment_Point [4] = playerGO.transform.Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 Head/guadian_yanjing").gameObject;
		equipment_Point [5] = playerGO.transform.Find ("Bip01/Bip01 Pelvis/Bip01 Spine/guadian_lingjie").gameObject;
		equipment_Point [6] = playerGO.transform.Find ("Bip01/Bip01 Pelvis/Bip01 Spine/guadian_pifeng").gameObject;
		equipment_Point [7] = playerGO.transform.Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 L Clavicle/guadian_zuojian").gameObject;
		equipment_Point [8] = playerGO.transform.Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 R Clavicle/guadian_youjian").gameObject;
		equipment_Point [9] = playerGO.transform.Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/guadian_zuoshoubi").gameObject;	//左护手
		equipment_Point [10] = playerGO.transform.Find ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/guadian_youshoubi").gameObject; //右护手
		equipment_Point [11] = playerGO.transform.Find ("Bip01/Bip01 Pelvis/guadian_zuoyao").gameObject;
		equipment_Point [12] = playerGO.transform.Find ("Bip01/Bip01 Pelvis/guadian_youyao").gameObject;
		return equipment_Point;
	}

	//生成玩家造型 
	public static GameObject UpdateToMyEquip(int[] equips,bool isUseLowModle = false)
	{
		GameObject allbody = null;
		// Refreshes the shared catalogue through GetShopPropHashTable, which may load it from disk
		// or from the preload string on this call.
		shopCommodityHashTable = GetShopPropHashTable ();
		if (shopCommodityHashTable ==null || equips == null) {
			return null;
		}

		object asset = null;
		Texture2D text2d = null;
		int i = 0;
		// This array is new, so the model-name comparison further down never finds an existing
		// object and always spawns.
		GameObject[] current_PointEquipment = new GameObject[equips.Length];
		GameObject[] equipment_Point = new GameObject[equips.Length];
		for (i = 0; i < equips.Length; i++) {
			int j = i;	
			if(i == 0)
			{
				// An empty body slot gives the empty panda model with the default body texture.
				if(equips [i] == 0)
				{
					allbody = GlobalController.GetThis ().InstantiateObject("An_Panda_Empty_01");
					AttachHead(allbody.transform,isUseLowModle);
					equipment_Point = GetEquipPoints(allbody.gameObject);
					allbody.transform.localScale = Vector3.one;
					allbody.transform.localPosition = Vector3.zero;
					allbody.transform.localRotation = Quaternion.identity;
					text2d = (Texture2D)Resources.Load ("ShopClothes/Ca_Panda_Body_01", typeof(Texture2D));
					equipment_Point[j].transform.renderer.material.mainTexture = (Texture)text2d;
					current_PointEquipment[j] = equipment_Point[j];
				}
				else if(equips [i] != 0)
				{
					if(shopCommodityHashTable.ContainsKey(equips [i]))
					{
						// The slot index is cast to enumEquipmentID to pick how the slot is
						// dressed.
						switch (((enumEquipmentID)j)) {
						case enumEquipmentID.cloth:
							// The body comes from the commodity's model name, and falls back to
							// the empty panda when that fails to instantiate; the commodity's pic
							// then textures the body mesh.
							allbody = GlobalController.GetThis ().InstantiateObject(((MSG_Commodity)shopCommodityHashTable[equips [i]]).model);
							if(allbody == null)
							{
								allbody = GlobalController.GetThis ().InstantiateObject("An_Panda_Empty_01");
							}
							AttachHead(allbody.transform,isUseLowModle);
							allbody.transform.localPosition = Vector3.zero;
							allbody.transform.localScale = Vector3.one;
							allbody.transform.localRotation = Quaternion.identity;
							equipment_Point = GetEquipPoints(allbody.gameObject);
							
							text2d = (Texture2D)Resources.Load ("ShopClothes/" + ((MSG_Commodity)shopCommodityHashTable[equips [i]]).pic, typeof(Texture2D));
							equipment_Point [j].transform.renderer.material.mainTexture = (Texture)text2d;
							current_PointEquipment [j] = equipment_Point [j];
							break;
						case enumEquipmentID.head:
						case enumEquipmentID.nose:
						case enumEquipmentID.mouse:
						case enumEquipmentID.eye:
						case enumEquipmentID.chest:
						case enumEquipmentID.back:
						case enumEquipmentID.leftShoulder:
						case enumEquipmentID.rightShoulder:
						case enumEquipmentID.leftArm:
						case enumEquipmentID.rightArm:
						case enumEquipmentID.leftWaist:
						case enumEquipmentID.rightWaist:
							// A slot that already holds an object named after this model is left
							// alone; otherwise the prefab "Prefabs/Shop/<model>" is spawned, and a
							// missing prefab leaves the slot bare.
							if (current_PointEquipment [j] == null || current_PointEquipment [j].name != ((MSG_Commodity)shopCommodityHashTable [equips [i]]).model) {
								asset = Resources.Load ("Prefabs/Shop/" + ((MSG_Commodity)shopCommodityHashTable [equips [i]]).model);
								if (asset != null) {
									//wear equip
									current_PointEquipment [j] = (GameObject)Instantiate ((GameObject)asset);
									text2d = (Texture2D)Resources.Load ("ShopClothes/" + ((MSG_Commodity)shopCommodityHashTable [equips [i]]).pic, typeof(Texture2D));
									if (text2d != null) {
										current_PointEquipment [j].transform.renderer.material.mainTexture = (Texture)text2d; 
									}
									// Setting transform.parent keeps the world transform and
									// changes localScale, so the prefab's own scale is saved and
									// restored to apply relative to the bone.
									Vector3 vec3_Scale = (current_PointEquipment [j].transform.localScale);
									current_PointEquipment [j].transform.parent = equipment_Point [j].transform;
									current_PointEquipment [j].name = ((MSG_Commodity)shopCommodityHashTable [equips [i]]).model;
									current_PointEquipment [j].transform.localScale = vec3_Scale;
									current_PointEquipment [j].transform.localRotation = Quaternion.identity;
									current_PointEquipment [j].transform.localPosition = Vector3.zero;
								}
							} else { 
								break;
							}
							break;
						// Only logs the commodity's name; nothing is attached for this slot.
						case enumEquipmentID.body:
							Debug.Log (((MSG_Commodity)shopCommodityHashTable [equips [i]]).propName); 
							//套装处理
							Debug.Log ("套装"); 
							break;
						}
					}
				}
				
			}
			else if(i>0)
			{
				// A zero id or an id missing from the catalogue leaves the slot without an
				// attachment.
				if(equips [i] != 0)
				{
					if(shopCommodityHashTable.ContainsKey(equips [i]))
					{
						switch (((enumEquipmentID)j)) {
						case enumEquipmentID.cloth:
							break;
						case enumEquipmentID.head:
						case enumEquipmentID.nose:
						case enumEquipmentID.mouse:
						case enumEquipmentID.eye:
						case enumEquipmentID.chest:
						case enumEquipmentID.back:
						case enumEquipmentID.leftShoulder:
						case enumEquipmentID.rightShoulder:
						case enumEquipmentID.leftArm:
						case enumEquipmentID.rightArm:
						case enumEquipmentID.leftWaist:
						case enumEquipmentID.rightWaist:
							if(current_PointEquipment [j] == null || current_PointEquipment[j].name != ((MSG_Commodity)shopCommodityHashTable [equips [i]]).model)
							{
								asset = Resources.Load ("Prefabs/Shop/" + ((MSG_Commodity)shopCommodityHashTable[equips [i]]).model);
								if( asset != null)
								{
									//wear equip
									current_PointEquipment [j] = (GameObject)Instantiate ((GameObject)asset);
									text2d = (Texture2D)Resources.Load ("ShopClothes/" +((MSG_Commodity)shopCommodityHashTable[equips [i]]).pic, typeof(Texture2D));
									if (text2d != null) {
										current_PointEquipment [j].transform.renderer.material.mainTexture = (Texture)text2d;  
									}
									Vector3 tempScale = current_PointEquipment [j].transform.localScale;
									current_PointEquipment [j].transform.parent = equipment_Point [j].transform;
									current_PointEquipment [j].name = ((MSG_Commodity)shopCommodityHashTable[equips [i]]).model;
									current_PointEquipment [j].transform.localScale = tempScale;
									current_PointEquipment [j].transform.localRotation = Quaternion.identity;
									current_PointEquipment [j].transform.localPosition = Vector3.zero;
								}
							}else { 
								break;
							}
							break;
						case enumEquipmentID.body:
							Debug.Log (((MSG_Commodity)shopCommodityHashTable [equips [i]]).propName); 
							//套装处理
							Debug.Log ("套装"); 
							break;
						}
					}
				}
			}
		}
		return allbody;
	}

	//给玩家头部贴图
	public static void AttachHead(Transform allBodyTF,bool isUseLowModel = false)
	{
		GameObject currentShopHead = null;
		if (allBodyTF.Find ("Ca_Panda_Head_01") != null) {
			currentShopHead = allBodyTF.Find ("Ca_Panda_Head_01").gameObject;
		}	
		if (currentShopHead != null) {
			// DestroyImmediate rather than Destroy, because a deferred destroy would leave two
			// children named "Ca_Panda_Head_01" for the rest of the frame, and lookups by that
			// name could return the old one.
			DestroyImmediate (currentShopHead);
		}

		if (isUseLowModel) {
			currentShopHead = GlobalController.GetThis ().InstantiateObject ("An_Panda_Head2");		//获取低模的头部
		} else {
			currentShopHead = GlobalController.GetThis ().InstantiateObject ("An_Panda_Head");
		}

		
		// InstantiateObject can return null here; the head is then left off and an error is
		// logged.
		if (currentShopHead == null) {
			Debug.LogError ("没有头资源");
			return;
		}
		
		SkinnedMeshRenderer ShopHeadbone = currentShopHead.GetComponent<GetHeadMeshRender> ().GetSkinMeshRender ();	//头的蒙皮
		
		// Bone paths leave out the head's topmost ancestor, so the same string can be found under
		// allBodyTF. A bone path with no match on the body gives a null entry.
		string[] headBoneName = new string[ShopHeadbone.bones.Length];
		for (int i = 0; i < headBoneName.Length; i++) {
			headBoneName [i] = GetAllParentNameNoTopParent (ShopHeadbone.bones [i]);
		}
		
		Transform[] boneAfter = new Transform[headBoneName.Length];
		for (int n = 0; n < headBoneName.Length; n++) {
			boneAfter [n] = allBodyTF.Find (headBoneName [n]);			//寻找新的骨骼
		}
		
		currentShopHead.name = "Ca_Panda_Head_01";
		currentShopHead.transform.parent = allBodyTF;
		currentShopHead.transform.localScale = Vector3.one;
		// x is forced to 0, while y, z and rotation are copied from the skinned mesh's own local
		// transform.
		currentShopHead.transform.localPosition = new Vector3 (0, ShopHeadbone.transform.localPosition.y, ShopHeadbone.transform.localPosition.z);
		currentShopHead.transform.localRotation = ShopHeadbone.transform.localRotation;
		
		// Destroy is deferred to the end of the frame, so the bones read below are still valid
		// while the bindings are rebuilt.
		Destroy (currentShopHead.transform.GetChild (0).gameObject);
		
		Transform[] boneCurrent = new Transform[boneAfter.Length];
		Matrix4x4[] bindpose = new Matrix4x4[boneAfter.Length];
		for (int n = 0; n < boneCurrent.Length; n++) {
			boneCurrent [n] = boneAfter [n];
			// Each bind pose maps the head's current space into the bone's space, so the mesh
			// keeps its present placement on the body's bones.
			bindpose [n] = boneCurrent [n].worldToLocalMatrix * currentShopHead.transform.localToWorldMatrix;
		}
		
		// Works on a copy of the mesh, so setting bindposes does not change the shared asset used
		// by other heads.
		Mesh changeMesh = Instantiate (ShopHeadbone.sharedMesh) as Mesh;
    	
		ShopHeadbone.sharedMesh = changeMesh;
		ShopHeadbone.sharedMesh.bindposes = bindpose;
		
		ShopHeadbone.bones = boneCurrent;
		ShopHeadbone.rootBone = allBodyTF.Find ("Bip01/Bip01 Pelvis");
	}
	
	//获取物件的父层名称
	public static string GetAllParentName(Transform childTf)
	{
		string allParentName = childTf.name;
		Transform tempTf = childTf;
		while (tempTf.parent != null) {
			allParentName = tempTf.parent.name + "/" + allParentName;
			tempTf = tempTf.parent;
		}
		return allParentName;
	}

	//获取pandabone的父层结构
	public static string GetAllParentNameNoTopParent(Transform childTf)
	{
		string allParentName = childTf.name;
		Transform tempTf = childTf;
		while (tempTf.parent.parent != null) {
			allParentName = tempTf.parent.name + "/" + allParentName;
			tempTf = tempTf.parent;
		}
		return allParentName;
	}

	/// <summary>
	/// Rebuilds a model under playerParantGO, replacing its existing first child, and returns the
	/// new body. The new attachment points come back through equipment_Point. Old attachments are
	/// cleared first: slot 0 is only forgotten because it is the body mesh, while slots 1 and up
	/// are destroyed at once. Attachments here are always scaled to one.
	/// </summary>
	public static GameObject UpdateToMyEquip(GameObject playerParantGO,GameObject[] current_EquipGO,ref GameObject[] equipment_Point,int[] equips,bool isUseLowModle = false)
	{
		// Logs the slot ids as a JSON array.
		Debug.Log (JsonWriter.Serialize ( equips));
		shopCommodityHashTable = GetShopPropHashTable ();
		if (shopCommodityHashTable == null) {
			return null;
		}
		if (equips == null) {
			return null;
		}
		if (current_EquipGO != null) {
			for (int i = 0; i < equips.Length; i++) {
				if (i == 0) {
					current_EquipGO [i] = null;
				} else {
					if (current_EquipGO [i] != null) {
						DestroyImmediate (current_EquipGO [i]);
						current_EquipGO [i] = null;
					}
				}
			}
		} else {
			current_EquipGO = new GameObject[equips.Length];
		}

		object asset = null;
		Texture2D text2d = null;
		int i2 = 0;

		GameObject allbody = null;

		if (current_EquipGO == null)
			current_EquipGO = new GameObject[equipment_Point.Length];
		for (i2 = 0; i2 < equips.Length; i2++) {
			int j = i2;	
			if(i2 == 0)
			{
				if(equips [i2] == 0)
				{
					if(playerParantGO.transform.GetChildCount() > 0)
					{
						// DestroyImmediate so the new body becomes child 0 within the same frame;
						// ResetAnimationInShop and CallBackBuyMyEquip read GetChild(0) right
						// after.
						DestroyImmediate(playerParantGO.transform.GetChild(0).gameObject);
					}
					allbody = GlobalController.GetThis ().InstantiateObject("An_Panda_Empty_01");
					AttachHead(allbody.transform,isUseLowModle);
					equipment_Point = GetEquipPoints(allbody.gameObject);
					// Parenting happens after GetEquipPoints, which searches from the body root
					// and so does not depend on the parent.
					allbody.transform.parent = playerParantGO.transform;
					allbody.transform.localScale = Vector3.one;
					allbody.transform.localPosition = Vector3.zero;
					allbody.transform.localRotation = Quaternion.identity;
					text2d = (Texture2D)Resources.Load ("ShopClothes/Ca_Panda_Body_01", typeof(Texture2D));
					equipment_Point[j].transform.renderer.material.mainTexture = (Texture)text2d;
					current_EquipGO[j] = equipment_Point[j];
				}
				else if(equips [i2] != 0)
				{
					if(shopCommodityHashTable.ContainsKey(equips [i2]))
					{
						switch (((enumEquipmentID)j)) {
						case enumEquipmentID.cloth:
							allbody = GlobalController.GetThis ().InstantiateObject(((MSG_Commodity)shopCommodityHashTable[equips [i2]]).model);
							if(allbody == null)
							{
								allbody = GlobalController.GetThis ().InstantiateObject("An_Panda_Empty_01");
							}
							AttachHead(allbody.transform,isUseLowModle);
							if(playerParantGO.transform.GetChildCount() > 0)
							{
								DestroyImmediate(playerParantGO.transform.GetChild(0).gameObject);
							}
							allbody.transform.parent = playerParantGO.transform;
							allbody.transform.localPosition = Vector3.zero;
							allbody.transform.localScale = Vector3.one;
							allbody.transform.localRotation = Quaternion.identity;
							equipment_Point = GetEquipPoints(allbody.gameObject);
							
							text2d = (Texture2D)Resources.Load ("ShopClothes/" + ((MSG_Commodity)shopCommodityHashTable[equips [i2]]).pic, typeof(Texture2D));
							equipment_Point [j].transform.renderer.material.mainTexture = (Texture)text2d;
							current_EquipGO [j] = equipment_Point [j];
							break;
						case enumEquipmentID.head:
						case enumEquipmentID.nose:
						case enumEquipmentID.mouse:
						case enumEquipmentID.eye:
						case enumEquipmentID.chest:
						case enumEquipmentID.back:
						case enumEquipmentID.leftShoulder:
						case enumEquipmentID.rightShoulder:
						case enumEquipmentID.leftArm:
						case enumEquipmentID.rightArm:
						case enumEquipmentID.leftWaist:
						case enumEquipmentID.rightWaist:
							if (current_EquipGO [j] == null || current_EquipGO [j].name != ((MSG_Commodity)shopCommodityHashTable [equips [i2]]).model) {
								asset = Resources.Load ("Prefabs/Shop/" + ((MSG_Commodity)shopCommodityHashTable [equips [i2]]).model);
								if (asset != null) {
									//wear equip
									current_EquipGO [j] = (GameObject)Instantiate ((GameObject)asset);
									text2d = (Texture2D)Resources.Load ("ShopClothes/" + ((MSG_Commodity)shopCommodityHashTable [equips [i2]]).pic, typeof(Texture2D));
									
									if (text2d != null) {
										current_EquipGO [j].transform.renderer.material.mainTexture = (Texture)text2d; 
									}
									// Unlike the other overloads, the prefab scale is dropped and
									// the attachment gets a local scale of one on its bone.
									Vector3 vec3_Scale = Vector3.one;
									current_EquipGO [j].transform.parent = equipment_Point [j].transform;
									current_EquipGO [j].name = ((MSG_Commodity)shopCommodityHashTable [equips [i2]]).model;
									current_EquipGO [j].transform.localScale = vec3_Scale;
									current_EquipGO [j].transform.localRotation = Quaternion.identity;
									current_EquipGO [j].transform.localPosition = Vector3.zero;
								}
							} else { 
								break;
							}
							break;
						case enumEquipmentID.body:
							Debug.Log (((MSG_Commodity)shopCommodityHashTable [equips [i2]]).propName); 
							//套装处理
							Debug.Log ("套装"); 
							break;
						}
					}
				}
				
			}
			else if(i2>0)
			{
				if(equips [i2] != 0)
				{
					if(shopCommodityHashTable.ContainsKey(equips [i2]))
					{
						switch (((enumEquipmentID)j)) {
						case enumEquipmentID.cloth:
							break;
						case enumEquipmentID.head:
						case enumEquipmentID.nose:
						case enumEquipmentID.mouse:
						case enumEquipmentID.eye:
						case enumEquipmentID.chest:
						case enumEquipmentID.back:
						case enumEquipmentID.leftShoulder:
						case enumEquipmentID.rightShoulder:
						case enumEquipmentID.leftArm:
						case enumEquipmentID.rightArm:
						case enumEquipmentID.leftWaist:
						case enumEquipmentID.rightWaist:
							if(current_EquipGO [j] == null || current_EquipGO[j].name != ((MSG_Commodity)shopCommodityHashTable [equips [i2]]).model)
							{
								asset = Resources.Load ("Prefabs/Shop/" + ((MSG_Commodity)shopCommodityHashTable[equips [i2]]).model);
								if( asset != null)
								{
									//wear equip
									current_EquipGO [j] = (GameObject)Instantiate ((GameObject)asset);
									text2d = (Texture2D)Resources.Load ("ShopClothes/" +((MSG_Commodity)shopCommodityHashTable[equips [i2]]).pic, typeof(Texture2D));
									
									if (text2d != null) {
										current_EquipGO [j].transform.renderer.material.mainTexture = (Texture)text2d;  
									}
									Vector3 tempScale = Vector3.one;
									current_EquipGO [j].transform.parent = equipment_Point [j].transform;
									current_EquipGO [j].name = ((MSG_Commodity)shopCommodityHashTable[equips [i2]]).model;
									current_EquipGO [j].transform.localScale = tempScale;
									current_EquipGO [j].transform.localRotation = Quaternion.identity;
									current_EquipGO [j].transform.localPosition = Vector3.zero;
								}
							}else { 
								break;
							}
							break;
						case enumEquipmentID.body:
							Debug.Log (((MSG_Commodity)shopCommodityHashTable [equips [i2]]).propName); 
							//套装处理
							Debug.Log ("套装"); 
							break;
						}
					}
				}
			}
		}
		return allbody;
	}
	
	//生成玩家造型 
	public static void UpdateToMyEquip(GameObject[] current_EquipGO,GameObject[] equipment_Point,int[] equips)
	{
		shopCommodityHashTable = GetShopPropHashTable ();
		if (shopCommodityHashTable == null) {
			return;
		}
		if (equips == null) {
			return;
		}
		// 删除原来的
		if (current_EquipGO != null) {
			for (int i = 0; i < current_EquipGO.Length; i++) {
				if (i == 0) {
					current_EquipGO [i] = null;
				} else {
					if (current_EquipGO [i] != null) {
						DestroyImmediate (current_EquipGO [i]); 
						current_EquipGO [i] = null;
					}
				}
			}
		}

		object asset = null;
		Texture2D text2d = null;
		if (current_EquipGO == null)
			current_EquipGO = new GameObject[equipment_Point.Length];
		for (int i = 0; i <equipment_Point.Length; i++) {
			int j = i;	
			if(   current_EquipGO !=null  && i <  current_EquipGO.Length   && current_EquipGO[i]!=null )  
			{    Destroy (current_EquipGO[i]);     }   
			if(i == 0 && equips [i] == 0)
			{
				text2d = (Texture2D)Resources.Load ("ShopClothes/Ca_Panda_Body_01", typeof(Texture2D));
				equipment_Point[j].transform.renderer.material.mainTexture = (Texture)text2d;
				current_EquipGO[j] = equipment_Point[j];
			}
			else if(equips [i] != 0 && shopCommodityHashTable.ContainsKey(equips [i]))
			{
				switch (((enumEquipmentID)j)) {
				case enumEquipmentID.cloth:
					// A known cloth id keeps the same mesh and only loads "ShopClothes/<pic>" as
					// its texture.
					text2d = (Texture2D)Resources.Load ("ShopClothes/" + ((MSG_Commodity)shopCommodityHashTable[equips [i]]).pic, typeof(Texture2D));
					equipment_Point[j].transform.renderer.material.mainTexture = (Texture)text2d;
					current_EquipGO[j] = equipment_Point[j];
					break;
				case enumEquipmentID.head:
				case enumEquipmentID.nose:
				case enumEquipmentID.mouse:
				case enumEquipmentID.eye:
				case enumEquipmentID.chest:
				case enumEquipmentID.back:
				case enumEquipmentID.leftShoulder:
				case enumEquipmentID.rightShoulder:
				case enumEquipmentID.leftArm:
				case enumEquipmentID.rightArm:
				case enumEquipmentID.leftWaist:
				case enumEquipmentID.rightWaist:
					if(current_EquipGO [j] == null || current_EquipGO[j].name != ((MSG_Commodity)shopCommodityHashTable [equips [i]]).model)
					{
						asset = Resources.Load ("Prefabs/Shop/" + ((MSG_Commodity)shopCommodityHashTable[equips [i]]).model);
						if( asset != null)
						{
							//wear equip
							current_EquipGO [j] = (GameObject)Instantiate ((GameObject)asset);
							text2d = (Texture2D)Resources.Load ("ShopClothes/" +((MSG_Commodity)shopCommodityHashTable[equips [i]]).pic, typeof(Texture2D));
							
							if (text2d != null) {
								current_EquipGO [j].transform.renderer.material.mainTexture = (Texture)text2d;  
							}
							Vector3 tempScale = current_EquipGO [j].transform.localScale;
							current_EquipGO [j].transform.parent = equipment_Point [j].transform;
							current_EquipGO [j].name = ((MSG_Commodity)shopCommodityHashTable[equips [i]]).model;
							current_EquipGO [j].transform.localScale = tempScale;
							current_EquipGO [j].transform.localRotation = Quaternion.identity;
							current_EquipGO [j].transform.localPosition = Vector3.zero;
						}
					}else { 
						break;
					}
					break;
				case enumEquipmentID.body:
					Debug.Log (((MSG_Commodity)shopCommodityHashTable [equips [i]]).propName); 
					//套装处理
					Debug.Log ("套装"); 
					break;
				}
			}
		}
	}

	/// <summary>
	/// Lazy access to the catalogue. When it is null or empty, the file or the preload string is
	/// read, and if that still gives nothing, the server is asked for the shop version. Callers
	/// must handle a null return. Every UpdateToMyEquip overload goes through here, so
	/// ReleaseShopList only forces a reload.
	/// </summary>
	public static System.Collections.Hashtable GetShopPropHashTable()
	{
		if (shopCommodityHashTable == null || shopCommodityHashTable.Count == 0) {
			print("未读到商城列表");
			shopCommodityHashTable = LoadShopList ();
			if (shopCommodityHashTable == null) {
				cls_SmartFoxNetwork.GetSmartFoxNetwork ().SendMessageRequestShopVersion ();
			}
			else{
				print("读商城列表成功");
			}
		}
		return shopCommodityHashTable;
	}

    //初始化表格
	private void IntialShopElement()
	{
        m_playerGO.transform.localPosition = vec_LocalPosition;
        isActiveCheckBox = true;
        for (int i = 0; i < uiShopGridArray.Length; i++)
        {
            vec2_ShopPlanePosition[i].x = uiShopPlaneGO.transform.localPosition.y;
            vec2_ShopPlanePosition[i].y = uiShopPlaneGO.GetComponent<UIPanel>().clipRange.y;
        }
        // During the new-player guide at step 33, the guide step is shown and shop page 1 opens
        // instead of page 0.
        if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention && GlobalController.m_CurrentGameSettings.i_NewGuideStep == 33)
        {
            HallManager.shareInstance.m_NewGuideUI.ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
            ShowShopPage(1);
            IntialPackageGrid();
            ShowPackagePage(0);
            return;
        }
        ShowShopPage(0);
        IntialPackageGrid();
        ShowPackagePage(0);
	}

    /// <summary>
    /// Redraws with the scroll position reset. The scrollbars are recomputed 0.1 s later, after the
    /// old grids, removed by a deferred Destroy, are gone and the new rows exist.
    /// </summary>
    private void ShowShopPage(int pageID)
    {
        ShowShopPage(pageID, true);
        Invoke("UpdateshopScroll", 0.1f);
    }

    private void UpdateshopScroll()
    {
        m_shopDraggablePanel.GetComponent<UIDraggablePanel>().UpdateScrollbars(true);
    }

    /// <summary>
    /// Fills the timed-buff labels and the four attribute labels from the player's animal and the
    /// equipped items. For buffs, bi 1 is experience and bi 2 gold, and p is shown as a percentage,
    /// so p 0.2 gives "经验加成:20%". Buffs with p &lt;= 0 leave their label unchanged.
    /// </summary>
    public void UpdateMyProperty()
    {
        Animal animalInfo = cls_PlayerData.GetPlayerData().GetMyAnimal();
        if (animalInfo.buff != null)
        {
            for (int i = 0; i < animalInfo.buff.Count; i++)
            {
                if (i < label_timeBuff.Length)
                {
                    TimeBuff data = animalInfo.buff[i];
                    if (data.p <= 0) { continue; }
                    if (data.bi == 1)
                    {
                        label_timeBuff[i].text = "经验加成:" + data.p * 100 + "%";
                    }
                    else if (data.bi == 2)
                    {
                        label_timeBuff[i].text = "金币加成:" + data.p * 100 + "%";
                    }
                }
            }
        }

        // One total per attribute; each ap entry's k runs from 1 to 4, and v is added into
        // values[k - 1].
        float[] values = new float[4];

        for (int i = 0; i < m_CurrentEquip.Length; i++)
        {
            if (GetshopCommodityHashTable().Contains(m_CurrentEquip[i]))
            {
                MSG_Commodity tempMsg = GetshopCommodityHashTable()[m_CurrentEquip[i]] as MSG_Commodity;
                if (tempMsg.propExpress == null || tempMsg.propExpress.ap == null)
                {
                    continue;
                }
                for (int j = 0; j < tempMsg.propExpress.ap.Count; j++)
                {
                    values[tempMsg.propExpress.ap[j].k - 1] += tempMsg.propExpress.ap[j].v;
                }
            }
        }

        // Each total is divided by a base of 5, 1, 50 or 1.3, multiplied by 100 and cut to an
        // integer. A speed total of 0.5 gives 0.5 / 5 × 100 = 10, shown as "极速+10%"; a total of
        // zero clears the label.
        for (int i = 0; i < values.Length; i++)
        {
            switch (i)
            {
                case 0:
                    values[i] = ((values[i] / 5.0f) * 100.0f);
                    if (values[i] != 0)
                    {
                        label_perp[i].text = "极速+" + (int)values[i] + "%";
                    }
                    else
                    {
                        label_perp[i].text = string.Empty;
                    }
                    break;
                case 1:
                    values[i] = ((values[i] / 1.0f) * 100.0f);
                    if (values[i] != 0)
                    {
                        label_perp[i].text = "平衡+" + (int)values[i] + "%";
                    }
                    else
                    {
                        label_perp[i].text = string.Empty;
                    }
                    break;
                case 2:
                    values[i] = ((values[i] / 50.0f) * 100.0f);
                    if (values[i] != 0)
                    {
                        label_perp[i].text = "冲撞+" + (int)values[i] + "%";
                    }
                    else
                    {
                        label_perp[i].text = string.Empty;
                    }
                    break;
                case 3:
                    values[i] = ((values[i] / 1.3f) * 100.0f);
                    if (values[i] != 0)
                    {
                        label_perp[i].text = "起步+" + (int)values[i] + "%";
                    }
                    else
                    {
                        label_perp[i].text = string.Empty;
                    }
                    break;
            }
        }
    }

	//显示当前商城表格
	private void ShowShopPage(int pageID,bool isResetPosition)
	{
		for (int i=0; i < uiShopGridArray.Length; i++)
		{
            if (uiShopGridArray[i] != null)
            {
                Destroy(uiShopGridArray[i]);
            }
		}
		// The grid is named after pageID. Destroyed grids keep their stale entries in the array
		// until the end of the frame.
		uiShopGridArray[pageID] = (GameObject)Instantiate(Resources.Load("Prefabs/Shop/ShopUIGrid"));
		uiShopGridArray[pageID].transform.parent = uiShopPlaneGO.transform;
		uiShopGridArray[pageID].transform.localPosition = new Vector3(0,110,-2);
		uiShopGridArray[pageID].transform.localScale = Vector3.one;
		uiShopGridArray[pageID].name = "shopGrid" + pageID;

		if(isResetPosition)
		{
			Vector4 clipRange = uiShopPlaneGO.GetComponent<UIPanel>().clipRange;
			uiShopPlaneGO.transform.localPosition=new Vector3(uiShopPlaneGO.transform.localPosition.x,77.82092f,uiShopPlaneGO.transform.localPosition.z);
			uiShopPlaneGO.GetComponent<UIPanel>().clipRange = new Vector4(0,-85.82092f, clipRange.z, clipRange.w);
		}
		gridShopCount = new int[i_TypeCount];

		if (shopCommodityHashTable != null && shopCommodityHashTable.Count > 0) {
			for(int i = 0; i < shopCommodityList.Count; i++){
				MSG_Commodity commodity = shopCommodityList[i];
				if(commodity.propId==1004)
				{
					print(commodity.pageType);
				}
				if((commodity.pageType & PageFlag.pageFlag[pageID])>0&&(commodity.property&PropShowState.PROPERTY_商城不可见)==0)
				{
					GameObject gridItem = null;
					// Picks the row prefab: items with attribute data or a slot use ShopItem2, and
					// other items use ShopItem.
					if(commodity.propExpress == null || commodity.propExpress.ap == null)
					{
						// For items with no slot that have a rmb value, the purchase platform
						// decides: on apple only rmb > 0 is listed, on dalderix only rmb == -1,
						// and otherwise the commodity is skipped by continue.
						if(commodity.showType != -1)
						{
							gridItem = (GameObject)Instantiate (Resources.Load ("Prefabs/Shop/ShopItem2"));
						}else if(commodity.rmb != 0)
						{
							switch(GlobalController.GetThis().purchacePlatform)
							{
							case enum_PurchasePlatform.充值平台_apple:
								if(commodity.rmb > 0)
								{
									gridItem = (GameObject)Instantiate (Resources.Load ("Prefabs/Shop/ShopItem"));
								}
								else
								{
									continue;
								}
								break;
							case enum_PurchasePlatform.充值平台_dalderix:
								if(commodity.rmb == -1)
								{
									gridItem = (GameObject)Instantiate (Resources.Load ("Prefabs/Shop/ShopItem"));
								}
								else
								{
									continue;
								}
								break;
							}
						}
						else
						{
							gridItem = (GameObject)Instantiate (Resources.Load ("Prefabs/Shop/ShopItem"));
						}
					}
                    else
                    {
                        gridItem = (GameObject)Instantiate(Resources.Load("Prefabs/Shop/ShopItem2"));
                    }
                    gridItem.transform.name = gridShopCount[pageID] + "item";
                    gridItem.transform.parent = uiShopGridArray[pageID].transform;
                    gridItem.transform.localPosition = new Vector3(0, -gridShopCount[pageID] * detalY, -2);
                    gridItem.transform.localScale = Vector3.one;
                    // Each row receives its commodity, this controller and its row index × 0.1, so
                    // the fourth row gets 0.3.
                    gridItem.GetComponent<ShopUIItemButton>().IntialShopItemButton(commodity, this, gridShopCount[pageID]*0.1f);
                    gridShopCount[pageID] += 1;
                }
			}
		}

		// Pads the page to four rows with EmptyItem: one real item adds three empty rows at y
		// -130, -260 and -390.
		if (gridShopCount [pageID] < 4) {
			for(int i = gridShopCount[pageID];i<4;i++)
			{
				GameObject gridItem = (GameObject)Instantiate (Resources.Load ("Prefabs/Shop/EmptyItem"));
				gridItem.transform.name = gridShopCount[pageID] + "item";
				gridItem.transform.parent = uiShopGridArray[pageID].transform;
				gridItem.transform.localPosition = new Vector3(0, -gridShopCount[pageID] * detalY, -2);
				gridItem.transform.localScale = Vector3.one;
				gridShopCount[pageID] += 1;
			}
		}
	}

    /// <summary>
    /// Redraws the current bag tab; the flag is passed as isResetPosition, so the default false
    /// keeps the scroll position.
    /// </summary>
    public void RefreshPackagePage(bool isUpdateScroll = false)
    {
        ShowPackagePage(i_CurrentPackageCheckBoxID,isUpdateScroll);
    }

    /// <summary>
    /// Redraws the bag tab stored in i_CurrentPackageCheckBoxID with the scroll reset, and
    /// recomputes the scrollbars 0.1 s later.
    /// </summary>
    private void ShowPackagePage(int pageID)
    {
        ShowPackagePage(i_CurrentPackageCheckBoxID, true);
        Invoke("UpdatePackageScroll", 0.1f);
    }

    private void UpdatePackageScroll()
    {
        m_packegeDraggablePanel.GetComponent<UIDraggablePanel>().UpdateScrollbars(true);
    }

	//显示当前包裹表格
	private void ShowPackagePage(int pageID,bool isResetPosition)
	{
		for (int i=0; i < uiPackageGridArray.Length; i++)
        {
            if (uiPackageGridArray[i] != null)
            {
                Destroy(uiPackageGridArray[i]);
            }
		}

		uiPackageGridArray[pageID] = (GameObject)Instantiate(Resources.Load("Prefabs/Shop/ShopUIGrid"));
		uiPackageGridArray[pageID].transform.parent = uiPackagePlaneGO.transform;
		uiPackageGridArray[pageID].transform.localPosition = new Vector3(0,110,-2);
		uiPackageGridArray[pageID].transform.localScale = Vector3.one;
		uiPackageGridArray[pageID].transform.name = "PackageGrid" + pageID;

		if(isResetPosition)
		{
			Vector4 clipRange = uiPackagePlaneGO.GetComponent<UIPanel>().clipRange;
			uiPackagePlaneGO.transform.localPosition=new Vector3(uiPackagePlaneGO.transform.localPosition.x,77.82092f,uiPackagePlaneGO.transform.localPosition.z);
			uiPackagePlaneGO.GetComponent<UIPanel>().clipRange = new Vector4(0, -85.82092f, clipRange.z, clipRange.w);
		}
		System.Collections.Hashtable myPropHashTable = cls_SmartFoxNetwork.GetSmartFoxNetwork ().m_PropHashTable;
		gridPackageCount = new int[i_TypeCount];

		if (myPropHashTable != null && myPropHashTable.Count > 0) {
            foreach(System.Collections.DictionaryEntry dictionaryEntry in myPropHashTable)
            {
                MyProp item = (MyProp)(dictionaryEntry.Value);
                // The Hashtable indexer gives null for a missing key, so props absent from the
                // catalogue are skipped instead of throwing.
                MSG_Commodity currentCommidty = (MSG_Commodity)shopCommodityHashTable[item.propId];
                if (currentCommidty == null)
                {
                    print("aaaaaaaaaaaa");
                }
                if (currentCommidty != null)
                {
                    if ((currentCommidty.pageType & PageFlag.pageFlag[pageID]) > 0 || pageID == 0)
                    {
                        GameObject gridItem = null;
                        if (currentCommidty.showType != -1)
                        {
                            gridItem = (GameObject)Instantiate(Resources.Load("Prefabs/Shop/PropItem2"));
                        }
                        else
                        {
                            gridItem = (GameObject)Instantiate(Resources.Load("Prefabs/Shop/PropItem"));
                        }
                        gridItem.transform.name = gridPackageCount[pageID] + "item";
                        gridItem.transform.parent = uiPackageGridArray[pageID].transform;
                        gridItem.transform.localPosition = new Vector3(0, -gridPackageCount[pageID] * detalY, -2);
                        gridItem.transform.localScale = Vector3.one;
                        if (currentCommidty.showType != -1)
                        {
                            gridItem.GetComponent<ShopUIItemButton>().IntialPropItemButton2(currentCommidty, item, this);
                        }
                        else
                        {
                            gridItem.GetComponent<ShopUIItemButton>().IntialPropItemButton(currentCommidty, item, this);
                        }
                        gridPackageCount[pageID] += 1;
                    }
                }
			}
		}
		
		// Same padding to four rows as the shop grid.
		if (gridPackageCount [pageID] < 4) {
			for(int i = gridPackageCount[pageID];i<4;i++)
			{
				GameObject gridItem = (GameObject)Instantiate (Resources.Load ("Prefabs/Shop/EmptyItem"));
				gridItem.transform.name = gridPackageCount[pageID] + "item";
				gridItem.transform.parent = uiPackageGridArray[pageID].transform;
				gridItem.transform.localPosition = new Vector3(0, -gridPackageCount[pageID] * detalY, -2);
				gridItem.transform.localScale = Vector3.one;
				gridPackageCount[pageID] += 1;
			}
		}
	}

    /// <summary>
    /// Allocates the bag grids and records the bag panel position for each page; it must run before
    /// any ShowPackagePage call.
    /// </summary>
    private void IntialPackageGrid()
    {
        uiPackageGridArray = new GameObject[i_TypeCount];
        vec2_PackagePlanePosition = new Vector2[i_TypeCount];
        for (int i = 0; i < uiPackageGridArray.Length; i++)
        {
            vec2_PackagePlanePosition[i].x = uiPackagePlaneGO.transform.localPosition.y;
            vec2_PackagePlanePosition[i].y = uiPackagePlaneGO.GetComponent<UIPanel>().clipRange.y;
        }
    }
	
	/// <summary>
	/// Builds the preview: an empty wrapper holds the empty panda model as child 0, which every
	/// GetChild(0) lookup in this class relies on. The wrapper gets a capsule collider and a
	/// rotation controller, sits under "Camera" at local z 1000, and is turned to -180 degrees
	/// about y.
	/// </summary>
	void Start () 
    {
		GlobalController.GetThis ().PlayBGMusic (MUSIC_BG.Background_Shop_Quiet);
        m_playerGO = new GameObject();
        GlobalController.GetThis().InstantiateObject("An_Panda_Empty_01").transform.parent = m_playerGO.transform;
        m_playerGO.AddComponent<CapsuleCollider>();
        m_playerGO.GetComponent<CapsuleCollider>().radius = 0.7f;
        m_playerGO.GetComponent<CapsuleCollider>().center = new Vector3(0f,0.7f, 0f);
        m_playerGO.AddComponent<ShopPlayerRotateController>();
        m_playerGO.transform.parent = this.transform.Find("Camera");
        m_playerGO.transform.localPosition = new Vector3(0f, 0f, 1000f);
		m_playerGO.transform.localEulerAngles = new Vector3(6.0f, -180f, 0f);
        m_playerGO.transform.localScale = vec_LocalScale;
        // Must come before the arrays below, since it fills equipment_Point, whose length and body
        // texture they read.
        ResetAnimationInShop();
        UICamera.SetEnableCameraByTag("Camera_Shop");

        current_PointEquipment = new GameObject[equipment_Point.Length];
        uiShopGridArray = new GameObject[i_TypeCount];
        vec2_ShopPlanePosition = new Vector2[i_TypeCount];

        origPandaTex = equipment_Point[0].transform.renderer.material.mainTexture;

		// Without a catalogue, the shop destroys itself.
		shopCommodityHashTable = LoadShopList();
		if(shopCommodityHashTable==null)
		{
			Destroy(gameObject);
		}

        // Delayed so the table-building step runs after this frame's setup; it is the step that
        // enables tab handling.
        Invoke("IntialShopElement", 0.3f);
	}

	//重置表演动画
	public void ResetAnimationInShop()
	{
		print("ResetAnimationInShop");
		m_playerGO.transform.GetChild(0).Find("Bip01/Bip01 Prop1/objBox01").gameObject.SetActive(false);
		m_PlayerAniClip.wrapMode = WrapMode.Loop;
		if(m_playerGO.transform.GetChild (0).animation == null)
		{
			m_playerGO.transform.GetChild(0).gameObject.AddComponent<Animation>();
		}
		m_playerGO.transform.GetChild (0).animation.AddClip (m_PlayerAniClip, "stand");
		print(m_playerGO.transform.GetChild (0).name);
		m_playerGO.transform.GetChild (0).animation.Play ("stand");
		equipment_Point = GetEquipPointsParent (m_playerGO);
	}

	/// <summary>
	/// Clearing the table makes the next GetShopPropHashTable call reload it.
	/// </summary>
	public static void ReleaseShopList()
	{
		shopCommodityHashTable = null;
	}

	/// <summary>
	/// Parses the cached catalogue file. A parse failure deletes the file and returns null, so the
	/// next LoadShopList uses the preload string instead. It also sets equipList and
	/// shopCommodityList. A repeated propId makes Hashtable.Add throw.
	/// </summary>
	private static System.Collections.Hashtable ReadShopList(string str_path)
	{
		System.Collections.Hashtable tempHashtable = new System.Collections.Hashtable();
		string inputStr = System.IO.File.ReadAllText (str_path);
		MSG_ShoppingList msg_CommodityList = null;
		try {
			msg_CommodityList = JsonReader.Deserialize<MSG_ShoppingList> (inputStr);
		} catch (System.Exception e) {
			System.IO.File.Delete(str_path);
			Debug.LogError(e.ToString());
			return null;
		}
		if(msg_CommodityList != null && msg_CommodityList.equipList!=null)
		{
			equipList = msg_CommodityList.equipList;
		}
		else
		{
			// With no plans in the file, four plans of eight zero slots are used.
			equipList = new int[4][];
			for(int i = 0; i<equipList.Length; i++)
			{
				equipList[i] = new int[8];
			}
			for(int i = 0; i < equipList.Length ; i ++)
			{
				for(int j = 0; j<equipList[i].Length; j++)
				{
					equipList[i][j] = 0;
				}
			}
		}
		
		if (msg_CommodityList != null && msg_CommodityList.list != null && msg_CommodityList.list.Count > 0) {
			shopCommodityList = msg_CommodityList.list;
			for (int i = 0; i < msg_CommodityList.list.Count; i++) {
				tempHashtable.Add (msg_CommodityList.list [i].propId, msg_CommodityList.list [i]);
			}
		} else {
			// An empty or missing list returns null, which GetShopPropHashTable treats as "no
			// catalogue" and answers by asking the server.
			tempHashtable = null;
		} 
		return tempHashtable;
	}

	/// <summary>
	/// Prefers the cached file in the persistent data path and otherwise parses GlobalController's
	/// preload string. It sets equipList and shopCommodityList the same way as ReadShopList, but
	/// does not assign shopCommodityHashTable; callers store the result.
	/// </summary>
	public static System.Collections.Hashtable  LoadShopList()
	{
		System.Collections.Hashtable tempHashTable = new System.Collections.Hashtable();

		string str_savePath = Application.persistentDataPath + FileData.FileData_商店文档;
		FileInfo file = new FileInfo(str_savePath);
		if (file.Exists) {
			tempHashTable = ReadShopList(str_savePath);
		}
		else{
			MSG_ShoppingList msg_CommodityList = null;
			msg_CommodityList = JsonReader.Deserialize<MSG_ShoppingList>(GlobalController.GetThis().s_ShopDataPreload);
			if (msg_CommodityList != null && msg_CommodityList.equipList != null) {
				equipList = msg_CommodityList.equipList;
			} else {
				// Same fallback as ReadShopList: four plans of eight slots, all zero.
				equipList = new int[4][];
				for (int i = 0; i < equipList.Length; i++) {
					equipList[i] = new int[8];
				}
			}
			if (msg_CommodityList != null && msg_CommodityList.list != null && msg_CommodityList.list.Count > 0) {
				shopCommodityList = msg_CommodityList.list;
				for (int i = 0; i < msg_CommodityList.list.Count; i++) {
					tempHashTable.Add (msg_CommodityList.list [i].propId, msg_CommodityList.list [i]);
				}
			} else {
				tempHashTable = null;
			}
		}
		return tempHashTable;
	}
	
	void Update () 
    {
	}
}
