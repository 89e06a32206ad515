/*
 * Fills in a purchase confirmation dialog either for a list of prop ids or for one commodity,
 * writing the price, the icons and a message that compares the cost with the player's jb and yb.
 * The confirm button then reaches one of the callbacks, which sends the purchase request and
 * destroys the dialog, while cancelling only destroys it. Start switches to the purchase camera
 * and OnDestroy hands the camera back, so every exit goes through Destroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_ShopPurchaseConfirm : MonoBehaviour
{

		// Properties
		public GameObject m_confirmButton;
		public GameObject m_goldIcon;
		public GameObject m_goldIcon2;
		public GameObject m_goldNumber;
		public GameObject m_goldNumber2;
		public GameObject m_productPos;
		public GameObject m_propName;
		public UILabel m_Descrip;
		private const string str_nameJb = "Ui_Money_01";
		private const string str_nameYb = "Ui_Gold_Panda_01";
		private MSG_Commodity m_Equipment;
		private List<int> equipList;

		// Methods
		public void Initial (List<int> purchaselist)
		{
				this.equipList = purchaselist;
				// Confirm starts wired to cancel and is switched to OnCallBackBuyEquips only when
				// the list has items, so an empty or null list just closes the dialog.
				this.m_confirmButton.GetComponent<UIButtonMessage> ().functionName = "OnCallBackCancel";
				if ((purchaselist == null) || (purchaselist.Count == 0)) {
						this.m_propName.GetComponent<UILabel> ().text = "您身上没有需要购买的装备。";
						this.m_goldIcon.SetActive (false);
				} else {
						int ybTotal = 0;
						int jbTotal = 0;
						foreach (int propId in purchaselist) {
								// Each id must be present in the shop table, since the cast result
								// is used at once. For example, items costing jb 100 and yb 5 give
								// jbTotal 100 and ybTotal 5, and both price rows appear.
								MSG_Commodity commodity = (MSG_Commodity)ShopUI.GetShopPropHashTable () [propId];
								jbTotal += commodity.jb;
								ybTotal += commodity.yb;
						}
						if (jbTotal > 0) {
								this.m_goldIcon.SetActive (true);
								this.m_goldNumber.GetComponent<UILabel> ().text = jbTotal.ToString ();
								this.m_goldIcon.GetComponent<UISprite> ().spriteName = str_nameJb;
						}
						if (ybTotal > 0) {
								this.m_goldNumber2.SetActive (true);
								this.m_goldIcon2.SetActive (true);
								this.m_goldNumber2.GetComponent<UILabel> ().text = ybTotal.ToString ();
								this.m_goldIcon2.GetComponent<UISprite> ().spriteName = str_nameYb;
						}
						// Only one message is shown, and a jb shortfall is reported before a yb
						// shortfall.
						if (jbTotal > cls_PlayerData.GetPlayerData ().GetMyAnimal ().jb) {
								this.m_propName.GetComponent<UILabel> ().text = "金币不够,请用熊猫币兑换金币";
						} else if (ybTotal > cls_PlayerData.GetPlayerData ().GetMyAnimal ().yb) {
								this.m_propName.GetComponent<UILabel> ().text = "熊猫币不够，请充值兑换熊猫币";
						} else {
								this.m_propName.GetComponent<UILabel> ().text = "确定购买你身上穿的装备？只会支付您没购买过的装备。";
						}
						this.m_propName.transform.localPosition = new Vector3 (0f, -11f, this.m_propName.transform.localPosition.z);
						this.m_confirmButton.GetComponent<UIButtonMessage> ().functionName = "OnCallBackBuyEquips";
				}
		}

		public void Initial (MSG_Commodity equipment)
		{
				this.m_Equipment = equipment;
				// The affordability messages are only chosen when an object named UIShop(2D)
				// exists; otherwise the label keeps the prop name.
				GameObject shopUI = GameObject.Find ("UIShop(2D)");
				this.m_propName.GetComponent<UILabel> ().text = equipment.propName;
				this.m_Descrip.text = equipment.describ;
				if (shopUI != null) {
						if (equipment.jb > cls_PlayerData.GetPlayerData ().GetMyAnimal ().jb) {
								int exchangeRate = 10;
								Animal myAnimal = cls_PlayerData.GetPlayerData ().GetMyAnimal ();
								// For example, jb 25, yb 3 and a price of 47 give 3*10+25 = 55,
								// which covers the price, so the exchange offer is shown.
								if ((myAnimal.yb * exchangeRate) + myAnimal.jb >= equipment.jb) {
										int missingJb = equipment.jb - myAnimal.jb;
										// Rounds the yb count up: a shortfall of 22 gives 2 plus 1
										// for the remainder, so 3 yb are offered for 30 jb.
										int ybNeeded = (missingJb / exchangeRate) + ((missingJb % exchangeRate) > 0 ? 1 : 0);
										this.m_propName.GetComponent<UILabel> ().text = string.Concat (new object[]{ "还差", missingJb, "金币，是否用", ybNeeded, "熊猫币兑换", ybNeeded * exchangeRate, "个金币购买" });
								} else {
										this.m_propName.GetComponent<UILabel> ().text = "金币不够,熊猫币不够请充值";
								}
						} else if (equipment.yb > cls_PlayerData.GetPlayerData ().GetMyAnimal ().yb) {
								this.m_propName.GetComponent<UILabel> ().text = "熊猫币不够，请充值兑换熊猫币";
						} else if (cls_SmartFoxNetwork.GetSmartFoxNetwork ().m_PropHashTable.Contains (equipment.propId)) {
								this.m_propName.GetComponent<UILabel> ().text = "您已经购买了此物品,是否需要重复购买？";
						}
				}
				// Only one price row is shown: jb when it is positive, otherwise yb, each with its
				// own sprite.
				if (equipment.jb > 0) {
						this.m_goldNumber.GetComponent<UILabel> ().text = equipment.jb.ToString ();
						this.m_goldIcon.SetActive (true);
						this.m_goldIcon.GetComponent<UISprite> ().spriteName = str_nameJb;
				} else {
						this.m_goldNumber.GetComponent<UILabel> ().text = equipment.yb.ToString ();
						this.m_goldIcon.SetActive (true);
						this.m_goldIcon.GetComponent<UISprite> ().spriteName = str_nameYb;
				}
				this.m_goldIcon.transform.localScale = new Vector3 (30f, 30f, 30f);
		}

		private void OnCallBackBuyEquips ()
		{
				cls_SmartFoxNetwork.GetSmartFoxNetwork ().SendMessageBuyItemsFromMyBody (this.equipList);
				UnityEngine.Object.Destroy (base.gameObject);
		}

		private void OnCallBackBuyEquip ()
		{
				cls_SmartFoxNetwork.GetSmartFoxNetwork ().SendMessageBuyItemsInShop (this.m_Equipment.propId, 1);
				UnityEngine.Object.Destroy (base.gameObject);
		}

		private void OnCallBackCancel ()
		{
				UnityEngine.Object.Destroy (base.gameObject);
		}

		private void OnDestroy ()
		{
				UICamera.ReturnBackUICameraEX ();
		}

		private void Start ()
		{
				UICamera.SetEnableCameraByTag ("Camera_purchase");
				// The new-guide step is only shown when the new-player flag is set and the step
				// counter is 34.
				if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention && (GlobalController.m_CurrentGameSettings.i_NewGuideStep == 34)) {
						HallManager.shareInstance.m_NewGuideUI.ShowStep (GlobalController.m_CurrentGameSettings.i_NewGuideStep);
				}
		}
}
