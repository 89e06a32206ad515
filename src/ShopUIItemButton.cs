/*
 * Fills one shop or bag list entry from an MSG_Commodity and handles its button messages. One of
 * the three setup methods must run first. Each stores the commodity, its showType as the slot
 * index and the owning ShopUI, which the OnCallBack handlers later read. Each setup writes the
 * name plus attribute, level, expiry, price or stock labels, then builds a preview under
 * m_modelPoint through ShowListModel; the shop setup does this after a delay. The callbacks change
 * the ShopUI's m_CurrentEquip try-on array and the saved equipment list from GetMyEquip, then ask
 * the ShopUI to refresh.
 */
using UnityEngine;
using System.Collections;

public class ShopUIItemButton : MonoBehaviour {
		/// <summary>
		/// Commodity stored by the last setup call; the delayed preview and every button callback
		/// read it.
		/// </summary>
		private MSG_Commodity m_Equipment;
		/// <summary>
		/// Owning shop whose try-on arrays, equipment list and commodity table the callbacks
		/// change.
		/// </summary>
		private ShopUI shopUI;	
		
		/// <summary>
		/// Holds the action text label and the UIButtonMessage, whose target is switched to
		/// OnCallBackUse for usable bag items.
		/// </summary>
		public GameObject m_button;
		public GameObject m_propName;
		public GameObject m_description;
		public GameObject m_description2;
		public GameObject m_goldNumber;
		public GameObject m_modelPoint;
		public GameObject m_goldIcon;
		public UILabel m_level;
		public UILabel m_date;
		public UILabel m_level2;
		public UILabel m_date2;
		/// <summary>
		/// Its parent object is destroyed when an entry has no equip or use action.
		/// </summary>
		public GameObject m_EquipOrUnEquipLabel;
		
		/// <summary>
		/// Copy of showType. -1 means no slot, and 100 means an item whose propInfo components fill
		/// several slots. Any other value indexes the slot arrays.
		/// </summary>
		private int pointIndex;
		/// <summary>
		/// Price icon sprites, picked in IntialShopItemButton by which of jb, yb or rmb is
		/// positive.
		/// </summary>
		private string str_nameJb="Ui_Money_01";
		private string str_nameYb="Ui_Gold_Panda_01";
		private string str_nameRMB="Ui_RMB_01";

		
		/// <summary>
		/// Sets up an entry for sale. The preview is built f_delayTime seconds later through Invoke
		/// by method name, so ShowListModelDelay must keep that name.
		/// </summary>
		public void IntialShopItemButton(MSG_Commodity equipment , ShopUI shopui,float f_delayTime)
		{
			pointIndex = equipment.showType;
			m_Equipment = equipment;
			shopUI = shopui;
			m_propName.GetComponent<UILabel>().text = equipment.propName;
			// showType -1 shows only the free text describ; every other type gets the attribute,
			// level and expiry labels.
			if (equipment.showType !=-1) {
				string str_des="无属性";
				string str_des2=string.Empty;
				// An own ap list shows only its first entry: k picks the attribute name and v is
				// scaled by that attribute's divisor, e.g. k 2 with v 3 gives +300.
				if (equipment.propExpress.ap!=null) {
				switch(equipment.propExpress.ap[0].k){
				case 1:
					str_des="极速";
					str_des2="[FFC000]+"+(equipment.propExpress.ap[0].v/5)*100+"[-]";
					break;
				case 2:
					str_des="平衡";
					str_des2="[FFC000]+"+(equipment.propExpress.ap[0].v/1)*100+"[-]";
					break;
				case 3:
					str_des="冲撞";
					str_des2="[FFC000]+"+(equipment.propExpress.ap[0].v/50)*100+"[-]";
					break;
				case 4:
					str_des="起步";
					str_des2="[FFC000]+"+(equipment.propExpress.ap[0].v/1.3f)*100+"[-]";
					break;
				}								
				}else if (equipment.propExpress.propInfo!=null && equipment.propExpress.propInfo.Count>0) {
					System.Collections.Generic.List<PropInfo> go_attice=equipment.propExpress.propInfo;
					float[] attice=new float[4];	//1,2,3,4
					for(int i=0;i<equipment.propExpress.propInfo.Count;i++)
					{
						if (ShopUI.GetshopCommodityHashTable().Contains(go_attice[i].propId)) {
							MSG_Commodity temp_commod=ShopUI.GetshopCommodityHashTable()[go_attice[i].propId] as MSG_Commodity;
							if (temp_commod.propExpress==null || temp_commod.propExpress.ap==null) {
								continue;
							}
							for(int j=0;j<temp_commod.propExpress.ap.Count;j++)
							{
								attice[temp_commod.propExpress.ap[j].k-1]+=temp_commod.propExpress.ap[j].v;
							}
						}
						
					}
					// Each total is scaled by its divisor, and any nonzero total overwrites both
					// labels, so the highest nonzero index wins. For example, attice[0] of 2
					// becomes 2/5*100 = 40 and shows as +40% unless a later total is nonzero.
					for(int i=0;i<attice.Length;i++)
					{
						switch(i){
						case 0:
							attice[i]=attice[i]/5*100;
							if (attice[i]!=0) {
								str_des="极速";								
							}
							break;
						case 1:
							attice[i]=attice[i]/1*100;
							if (attice[i]!=0) {
								str_des="平衡";	
							}							
							break;
						case 2:
							attice[i]=attice[i]/50*100;
							if (attice[i]!=0) {
								str_des="冲撞";	
							}							
							break;
						case 3:
							attice[i]=attice[i]/1.3f*100;
							if (attice[i]!=0) {
								str_des="起步";
							}							
							break;
						}
						if (attice[i]!=0) {
							// The cast truncates, so a scaled 12.7 shows as +12%.
							str_des2="[FFC000]+"+(int)attice[i]+"%[-]";
						}
					}
		
				}
				m_description.GetComponent<UILabel>().text=str_des;
				m_description2.GetComponent<UILabel>().text=str_des2;
				// Level labels are only switched on for a positive useGrade and are otherwise left
				// as they are.
				if (equipment.useGrade>0) {
					m_level.text="[FFC000]"+equipment.useGrade+"[-]";
					m_level2.transform.gameObject.SetActive(true);	
				}
				// A positive expire shows both date labels with the raw value; zero or less hides
				// them.
				if (equipment.propExpress.expire>0) {
					m_date.transform.gameObject.SetActive(true);
					m_date2.transform.gameObject.SetActive(true);
					m_date.text="[FFC000]"+equipment.propExpress.expire+"[-]";
				}else{
					m_date.gameObject.SetActive(false);
					m_date2.gameObject.SetActive(false);
				}
			}else {
				m_description.GetComponent<UILabel>().text = equipment.describ;
			}
			
			string str_the="";
			// Any language other than CN or EN leaves the button text empty.
			switch (GlobalController.current_Language) {
			case Language.CN:
				str_the="购买";
				break;
			case Language.EN:
				str_the="Buy";
				break;
			}
			m_button.transform.GetComponent<UILabel>().text = str_the;
			// Price shows the first positive of jb, yb and rmb, in that order. An rmb of -1 hides
			// price and icon and relabels the button, and OnCallBackBuyEquip sends that case to
			// the platform pay call.
			if (equipment.jb>0) {
				m_goldNumber.GetComponent<UILabel>().text = equipment.jb.ToString();
				m_goldIcon.GetComponent<UISprite>().spriteName=str_nameJb;
			}else if (equipment.yb>0) {
				m_goldNumber.GetComponent<UILabel>().text = equipment.yb.ToString();
				m_goldIcon.GetComponent<UISprite>().spriteName=str_nameYb;
			}else if (equipment.rmb>0) {
				m_goldNumber.GetComponent<UILabel>().text = equipment.rmb.ToString();
				m_goldIcon.GetComponent<UISprite>().spriteName=str_nameRMB;
			}else if (equipment.rmb ==-1) {
				m_goldNumber.SetActive(false);
				m_goldIcon.SetActive(false);
				m_button.transform.GetComponent<UILabel>().text="充值";
			}
			m_goldIcon.transform.localScale = new Vector3(30f,30f,30f);
			Invoke("ShowListModelDelay",f_delayTime);
		}
		
		/// <summary>
		/// Invoke target. It reads m_Equipment when it fires, so a new setup call during the delay
		/// changes which model appears.
		/// </summary>
		private void ShowListModelDelay()
		{
			ShowListModel(m_Equipment,m_modelPoint.transform);	
		}
			
		/// <summary>
		/// Bag variant with the same attribute text as the shop entry. Remaining time comes from
		/// the owned MyProp instead, the equip toggle is labelled, and the preview is built at
		/// once.
		/// </summary>
		public void IntialPropItemButton2(MSG_Commodity equipment,MyProp prop , ShopUI shopui)
		{
			pointIndex = equipment.showType;
			m_Equipment = equipment;
			shopUI = shopui;
			
			m_propName.GetComponent<UILabel>().text = equipment.propName;
			
			if (equipment.showType !=-1) {
				string str_des="无属性";
				string str_des2=string.Empty;
				if (equipment.propExpress.ap!=null) {
				switch(equipment.propExpress.ap[0].k){
				case 1:
					str_des="极速";
					str_des2="[FFC000]+"+(equipment.propExpress.ap[0].v/5)*100+"[-]";
					break;
				case 2:
					str_des="平衡";
					str_des2="[FFC000]+"+(equipment.propExpress.ap[0].v/1)*100+"[-]";
					break;
				case 3:
					str_des="冲撞";
					str_des2="[FFC000]+"+(equipment.propExpress.ap[0].v/50)*100+"[-]";
					break;
				case 4:
					str_des="起步";
					str_des2="[FFC000]+"+(equipment.propExpress.ap[0].v/1.3f)*100+"[-]";
					break;
				}								
				}else if (equipment.propExpress.propInfo!=null && equipment.propExpress.propInfo.Count>0) {
					System.Collections.Generic.List<PropInfo> go_attice=equipment.propExpress.propInfo;
					float[] attice=new float[4];	//1,2,3,4
					for(int i=0;i<equipment.propExpress.propInfo.Count;i++)
					{
						if (ShopUI.GetshopCommodityHashTable().Contains(go_attice[i].propId)) {
							MSG_Commodity temp_commod=ShopUI.GetshopCommodityHashTable()[go_attice[i].propId] as MSG_Commodity;
							if (temp_commod.propExpress==null || temp_commod.propExpress.ap==null) {
								continue;
							}
							for(int j=0;j<temp_commod.propExpress.ap.Count;j++)
							{
								attice[temp_commod.propExpress.ap[j].k-1]+=temp_commod.propExpress.ap[j].v;
							}
						}
						
					}
					for(int i=0;i<attice.Length;i++)
					{
						switch(i){
						case 0:
							attice[i]=attice[i]/5*100;
							if (attice[i]!=0) {
								str_des="极速";								
							}
							break;
						case 1:
							attice[i]=attice[i]/1*100;
							if (attice[i]!=0) {
								str_des="平衡";	
							}							
							break;
						case 2:
							attice[i]=attice[i]/50*100;
							if (attice[i]!=0) {
								str_des="冲撞";	
							}							
							break;
						case 3:
							attice[i]=attice[i]/1.3f*100;
							if (attice[i]!=0) {
								str_des="起步";
							}							
							break;
						}
						if (attice[i]!=0) {
							str_des2="[FFC000]+"+(int)attice[i]+"%[-]";
						}
					}
		
				}
				m_description.GetComponent<UILabel>().text=str_des;
				m_description2.GetComponent<UILabel>().text=str_des2;
				if (equipment.useGrade>0) {
					m_level.text="[FFC000]"+equipment.useGrade+"[-]";
					m_level2.transform.gameObject.SetActive(true);	
				}
				// lt is split as hours into days and hours, e.g. 50 gives 2天2小时 and 48 gives only
				// 2天; m_date2 stays hidden.
				if (prop.lt>0) {
					m_date.transform.gameObject.SetActive(true);
					m_date2.gameObject.SetActive(false);
					string time="";
					if (prop.lt/24>0) {
						time+=prop.lt/24+"天";
					}
					if (prop.lt%24>0) {
						time+=prop.lt%24+"小时";
					}
					m_date.text=time;
				}else{
					m_date.gameObject.SetActive(false);
					m_date2.gameObject.SetActive(false);
				}
			}else {
				m_description.GetComponent<UILabel>().text = equipment.describ;
			}
			
								
			string str_the="";			
			// An entry without a slot loses its equip control; slot 100 or a null saved equipment
			// leaves the label as it was.
			if (pointIndex == -1) {
				Destroy(m_EquipOrUnEquipLabel.transform.parent.gameObject);
			}
			else if(pointIndex != 100 && shopUI.GetMyEquip()!= null && shopUI.GetMyEquip().equips[pointIndex] == equipment.propId)
			{
				switch (GlobalController.current_Language) {
				case Language.CN:
					str_the="卸载";
					break;
				case Language.EN:
					str_the="UnEquip";
					break;
				}
				m_EquipOrUnEquipLabel.GetComponent<UILabel>().text = str_the;
			}
			else if(pointIndex != 100 && shopUI.GetMyEquip()!= null && shopUI.GetMyEquip().equips[pointIndex] != equipment.propId)
			{
				switch (GlobalController.current_Language) {
				case Language.CN:
					str_the="装备";
					break;
				case Language.EN:
					str_the="Equip";
					break;
				}
				m_EquipOrUnEquipLabel.GetComponent<UILabel>().text = str_the;
			}
			
			ShowListModel(equipment,m_modelPoint.transform);
			
		}
		
		/// <summary>
		/// Other bag variant: shows stock count instead of price and registers this entry in
		/// shopUI.propItemHashTable under propId. The first entry for an id stays.
		/// </summary>
		public void IntialPropItemButton(MSG_Commodity equipment,MyProp prop , ShopUI shopui)
		{
			pointIndex = equipment.showType;
			m_Equipment = equipment;
			shopUI = shopui;

			string label_str="";
			if (!shopUI.propItemHashTable.Contains(equipment.propId)) {
				shopUI.propItemHashTable.Add(equipment.propId,this);
			}
			// For showType -1, the 2 bit of property marks a usable item: the button message
			// target becomes OnCallBackUse under a use label. Without the bit, the control's
			// parent is removed.
			if (pointIndex == -1) {
				if ((equipment.property & 2) != 0) {
					m_button.GetComponent<UIButtonMessage>().functionName="OnCallBackUse";
					switch (GlobalController.current_Language) {
					case Language.CN:
						label_str="使用";
						break;
					case Language.EN:
						label_str="Use";
						break;
					}			
					m_EquipOrUnEquipLabel.GetComponent<UILabel>().text = label_str;
				}else {
					Destroy(m_EquipOrUnEquipLabel.transform.parent.gameObject);
				}
			}
			else if(shopUI.GetMyEquip()!= null && shopUI.GetMyEquip().equips[pointIndex] == equipment.propId)
			{
				switch (GlobalController.current_Language) {
				case Language.CN:
					label_str="卸载";
					break;
				case Language.EN:
					label_str="UnEquip";
					break;
				}			
				m_EquipOrUnEquipLabel.GetComponent<UILabel>().text = label_str;
			}
			else if(shopUI.GetMyEquip()!= null && shopUI.GetMyEquip().equips[pointIndex] != equipment.propId)
			{
				switch (GlobalController.current_Language) {
				case Language.CN:
					label_str="装备";
					break;
				case Language.EN:
					label_str="Equip";
					break;
				}				
				m_EquipOrUnEquipLabel.GetComponent<UILabel>().text = label_str;
			}
			
			m_Equipment = equipment;
			shopUI = shopui;

			m_propName.GetComponent<UILabel>().text = equipment.propName;
			m_description.GetComponent<UILabel>().text = equipment.describ;
			// For example, propNum 3 shows 剩余：3个.
			m_goldNumber.GetComponent<UILabel>().text ="剩余："+ prop.propNum.ToString()+"个";
			
			ShowListModel(equipment,m_modelPoint.transform);
		}
		
		
		/// <summary>
		/// Instantiates a preview for showType under parentTransform at local z -15 and returns it.
		/// Returns null when no case matches or the prefab does not load.
		/// </summary>
		private GameObject ShowListModel(MSG_Commodity prop, Transform parentTransform)
		{
			Object objPrefab = null;
			GameObject gameObject = null;
			Object mat = null;
			Vector3 material_scale= Vector3.one;
			switch((enumEquipmentID)prop.showType){
				case enumEquipmentID.prop:
					objPrefab = Resources.Load("Prefabs/Shop/shopCard");
					if(objPrefab != null){
						gameObject = (GameObject)Instantiate(objPrefab);
						gameObject.GetComponent<UISprite>().spriteName = prop.pic;
						gameObject.transform.parent=parentTransform;
						// Money and experience cards are narrowed to 0.5 on x; other cards keep
						// 0.7.
						if(prop.pic.Contains("Ui_Card_Money") || prop.pic.Contains("Ui_Card_Experience")){
							gameObject.transform.localScale=new Vector3(0.5f,0.7f,0.7f);
						}else{
							gameObject.transform.localScale=new Vector3(0.7f,0.7f,0.7f);
						}
						gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,-10));
						gameObject.transform.localPosition=new Vector3(0,0,-15);
					}
					break;
				case enumEquipmentID.cloth:
					objPrefab = Resources.Load("Prefabs/Shop/ShopPlayerShow");
					if(objPrefab != null ){
						gameObject = (GameObject)Instantiate(objPrefab);
						gameObject.transform.parent=parentTransform;
						gameObject.transform.localScale=Vector3.one;
						gameObject.transform.localRotation = Quaternion.identity;
						gameObject.transform.localPosition=new Vector3(0,0,-15);
						// The figure wears only this propId, in slot 0; every other slot stays 0.
						int[] equipListTemp=new int[shopUI.current_PointEquipment.Length];
						equipListTemp[0]=prop.propId;
						gameObject.GetComponent<cls_PlayerInfoShow>().ShowEquip(equipListTemp);
					}
			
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
				
					// Slot parts try the cap_ prefixed prefab first and fall back to the bare
					// model name.
					objPrefab = Resources.Load("Prefabs/Shop/cap_"+prop.model);
					if(objPrefab == null){
						objPrefab = Resources.Load("Prefabs/Shop/"+prop.model);
					}
					
					if(objPrefab != null){
						gameObject = (GameObject)Instantiate(objPrefab );
						mat = Resources.Load("ShopClothes/"+prop.pic);
						if(mat != null ){
							// The ShopClothes texture named by pic goes on the root renderer, or
							// on the first child's when the root has none.
							if (gameObject.renderer!=null) {
								gameObject.renderer.material.mainTexture=mat as Texture;
							}else {
								gameObject.transform.GetChild(0).renderer.material.mainTexture=mat as Texture;
							}
						}
						gameObject.transform.parent=parentTransform;
						gameObject.transform.name=prop.model;
						gameObject.transform.localScale=material_scale;
						gameObject.transform.localRotation = Quaternion.Euler(new Vector3(270,180f,0f));
						gameObject.transform.localPosition=new Vector3(0,0,-15);
					}
					break;
				case enumEquipmentID.body:
					objPrefab = Resources.Load("Prefabs/Shop/ShopPlayerShow");
					if(objPrefab != null ){
						gameObject = (GameObject)Instantiate(objPrefab );
						gameObject.transform.parent=parentTransform;
						gameObject.transform.name=prop.model;
						gameObject.transform.localScale=Vector3.one;
						gameObject.transform.localRotation = Quaternion.identity;
						gameObject.transform.localPosition=new Vector3(0,0,-15);
						
						// Each component with showType 0 or above and not 100 is worn at its
						// showType. A key missing from the Hashtable yields null and is skipped.
						int[] equipList=new int[shopUI.equipment_Point.Length];

						for (int i=0; i<prop.propExpress.propInfo.Count; i++){
							PropInfo info=(PropInfo)prop.propExpress.propInfo[i];
							MSG_Commodity com=(MSG_Commodity)ShopUI.GetshopCommodityHashTable()[info.propId];
							if(com!=null&&com.showType>=0&&com.showType!=100)
							{
								equipList[com.showType]=com.propId;
							}
							
						}				
						gameObject.GetComponent<cls_PlayerInfoShow>().ShowEquip(equipList);
					}
					break;
			}
			return gameObject;
			
		}
		
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
			
		}
		
		/// <summary>
		/// Toggles this item in the try-on array. A slot already holding it reverts to the default
		/// for ShopUI.planId; otherwise it takes this propId. Slot 100 instead resets every slot to
		/// the defaults and writes each listed component into its own slot. The shop then
		/// recomputes properties, redresses m_playerGO and restarts its animation; negative slots
		/// do nothing.
		/// </summary>
		private void  OnCallBackTryEquip()
		{
			if (pointIndex >=0) {
				if(pointIndex != 100)
				{
					if (shopUI.m_CurrentEquip[pointIndex]== m_Equipment.propId) {
						shopUI.m_CurrentEquip[pointIndex]= ShopUI.GetDefultEquipList()[ShopUI.planId][pointIndex];
					}else {
						shopUI.m_CurrentEquip[pointIndex]= m_Equipment.propId;
					}
				}
				if (pointIndex == 0)
				{
					// Slot 0 left at 0 gets shopUI.origPandaTex back on its renderer.
					if(shopUI.m_CurrentEquip[pointIndex] == 0){
						shopUI.equipment_Point[pointIndex].renderer.material.mainTexture=shopUI.origPandaTex;
					}
				}else if(pointIndex == 100)
				{
					for(int i=0;i<shopUI.m_CurrentEquip.Length;i++)
					{
						shopUI.m_CurrentEquip[i]=ShopUI.GetDefultEquipList()[ShopUI.planId][i];
						// Slot 0's point is restored to equipment_Point[0] before the set is
						// applied.
						shopUI.current_PointEquipment[0]=shopUI.equipment_Point[0];
					}
					for (int i=0; i<m_Equipment.propExpress.propInfo.Count; i++){
						PropInfo info=(PropInfo)m_Equipment.propExpress.propInfo[i];
						System.Collections.Hashtable temp_CommodityHashTable=ShopUI.GetshopCommodityHashTable();
						if (temp_CommodityHashTable.Contains(info.propId)) {
							MSG_Commodity commodity2=(MSG_Commodity)temp_CommodityHashTable[info.propId];
							print(m_Equipment.propName+"   "+info.propId+"   "+commodity2.propName+"  "+commodity2.showType+" "+commodity2.model+"  "+commodity2.pic);
							if(commodity2.showType>=0&&commodity2.showType!=100)
							{
								shopUI.m_CurrentEquip[commodity2.showType]=commodity2.propId;
							}
						}
						
					}
				}
				shopUI.UpdateMyProperty();
				ShopUI.UpdateToMyEquip(shopUI.m_playerGO, shopUI.current_PointEquipment, ref shopUI.equipment_Point,shopUI.m_CurrentEquip,false);
				shopUI.ResetAnimationInShop();
			}
		}
		
		/// <summary>
		/// Sends a use request for propId through the network wrapper; nothing local changes here.
		/// </summary>
		void OnCallBackUse()
		{
			cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageUsePropInShop(m_Equipment.propId);
		}
		
		/// <summary>
		/// Toggles this item in the saved equipment list. A grade below useGrade only shows a
		/// message box, and slot -1, slot 100 or a missing list change nothing. Every path logs the
		/// list as JSON and refreshes the package page.
		/// </summary>
		void OnCallBackEquipOrUnEquip()
		{
			MSG_MyEquipment equipList =  shopUI.GetMyEquip();
			if (pointIndex == -1){
				
			}else if(cls_PlayerData.GetPlayerData().GetMyAnimal().grade < m_Equipment.useGrade){
				cls_ObjectCClass.ShowMessageBox(0, string.Empty, "您只有达到"+m_Equipment.useGrade+"级才能穿上此装备", "确定", string.Empty, string.Empty, string.Empty);
			}else if (shopUI.current_PointEquipment != null && equipList != null && pointIndex != 100){
				// The try-on array is synced first. A try-on slot that differs from the saved one
				// is cleared to 0, so OnCallBackTryEquip starts from an empty slot. This step is
				// skipped only when the try-on is the default and the saved slot already holds
				// this item.
				if (shopUI.m_CurrentEquip[pointIndex] != ShopUI.GetDefultEquipList()[ShopUI.planId][pointIndex] ||
					equipList.equips[pointIndex] != m_Equipment.propId)
				{
					if(shopUI.m_CurrentEquip[pointIndex] != equipList.equips[pointIndex])
					{
						shopUI.m_CurrentEquip[pointIndex] = 0;					
					}
					OnCallBackTryEquip();
				}
				
				// The saved slot then flips between this propId and the default for ShopUI.planId.
				if(equipList.equips[pointIndex] == m_Equipment.propId)
				{
					equipList.equips[pointIndex] = ShopUI.GetDefultEquipList()[ShopUI.planId][pointIndex];
				}
				else
				{
					equipList.equips[pointIndex] = m_Equipment.propId;
				}
			}
			print(JsonFx.Json.JsonWriter.Serialize(shopUI.GetMyEquip()));
			shopUI.RefreshPackagePage(false);
		}
			
		/// <summary>
		/// The switch has only a default branch, so every slot buys the same way. rmb above 0 asks
		/// the shop for a random key, and rmb -1 calls the platform pay method. Any other price
		/// opens the purchase confirm prefab with a preview under its m_productPos.
		/// </summary>
		void OnCallBackBuyEquip()
		{
			switch ((enumEquipmentID)pointIndex) {
			default:
				if(m_Equipment.rmb >0){
					shopUI.GetRandomKey(m_Equipment);
				}else if(m_Equipment.rmb == -1){
					SoltatoPlatform.Soltato_Pay();
				}else{
					GameObject uiShopPurchaseConfirmPrefab=(GameObject)Instantiate(Resources.Load("Prefabs/Shop/UI_purchaseConfirm"));	
					UI_ShopPurchaseConfirm confirmPage=uiShopPurchaseConfirmPrefab.GetComponent<UI_ShopPurchaseConfirm>();
					confirmPage.Initial(m_Equipment);
					GameObject productModel=ShowListModel(m_Equipment,confirmPage.m_productPos.transform);
					if(productModel){
						// The preview is centred: its first child's x and its own local position
						// are zeroed, replacing the z -15 from ShowListModel.
						if(productModel.transform.GetChildCount()>0)
						{
							productModel.transform.GetChild(0).localPosition=new Vector3(0,productModel.transform.GetChild(0).localPosition.y,productModel.transform.GetChild(0).localPosition.z);
						}
						productModel.transform.localPosition=Vector3.zero;
					}
				}
				break;
			}
		}
}
