/*
 * Tests in-app purchases on iPhone only, through the cls_ObjectCClass native bridge. Start
 * requests product prices when connected. OnGUI draws a coin counter plus buttons for connection
 * and purchase checks, price requests and buying. SaveProductLocalPrice turns each ';'-split
 * string into a priceList entry, and OnGUI draws one buy button per entry. BuySuccess adds coins
 * by product id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TestShop : MonoBehaviour {
	/// <summary>
	/// Each entry is a string[] from one message; index 0 is passed to BuyProduct and index 1 is
	/// the button text.
	/// </summary>
	private ArrayList priceList;
	private int coinCount ;
	// Use this for initialization
	void Start () {
		RequestPrice();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void RequestPrice(){
		// Other platforms skip the request entirely.
		if (Application.platform != RuntimePlatform.IPhonePlayer)
		{
			return ;
		}
		
		if (cls_ObjectCClass._connectedToNetwork()) {
			cls_ObjectCClass._IOSSendMessage(0,string.Empty,"connectting","Ok",string.Empty,string.Empty,string.Empty);
			cls_ObjectCClass._RequestProducts();
		}else{
			cls_ObjectCClass._IOSSendMessage(0,"Disconnect","!","Ok",string.Empty,string.Empty,string.Empty);
		}
	}
	private static Dictionary<string,int> eb;
	void OnGUI(){
		GUI.Label(new Rect(100,10,300,30),"Coin:"+coinCount);
		// The coin label is drawn on every platform, before this check.
		if (Application.platform != RuntimePlatform.IPhonePlayer)
		{
			return ;
		}
		if (GUI.Button(new Rect(10,10,80,80),"is connect")) {
			if (cls_ObjectCClass._connectedToNetwork()) {
				cls_ObjectCClass._IOSSendMessage(0,string.Empty,"connectting","Ok",string.Empty,string.Empty,string.Empty);
			}else{
				cls_ObjectCClass._IOSSendMessage(0,"Disconnect","!","Ok",string.Empty,string.Empty,string.Empty);
			}
		}
		if (GUI.Button(new Rect(10,100,80,80),"isCanbuy")) {
			if (cls_ObjectCClass._canMakePurchases()) {
				cls_ObjectCClass._IOSSendMessage(0,string.Empty,"CanPurchases","Ok",string.Empty,string.Empty,string.Empty);
			}else{
				cls_ObjectCClass._IOSSendMessage(0,string.Empty,"Can'tPurchases","Ok",string.Empty,string.Empty,string.Empty);
			}
		}
		if (GUI.Button(new Rect(10,200,80,80),"requestprice")) {
			cls_ObjectCClass._RequestProducts();
		}
		if (GUI.Button(new Rect(10,300,80,80),"buyTool1")) {
			cls_ObjectCClass.BuyProduct("com.garletor.apptest.tool11");
		}
		if (priceList!=null&&priceList.Count>0) {
			// A shallow clone is iterated, so additions to priceList do not change this pass;
			// button i sits at x 200+90*i, e.g. 380 for the third.
			ArrayList temp=(ArrayList)priceList.Clone();
			for (int i=0; i<temp.Count; i++) {
				if (GUI.Button(new Rect(200+90*i,100,80,80)," "+((string[])temp[i])[1])) {
					print(((string[])temp[i])[0]);
					cls_ObjectCClass.BuyProduct(((string[])temp[i])[0]+string.Empty);
				}
			}
		}
	}
	
	private void SaveProductLocalPrice(string str){
		print(str);
		string[] temp_Array=str.Split(';');
		for (int i=0; i<temp_Array.Length; i++) {
			print(temp_Array[i]);
		}
		// Every call appends, with no check for an entry already present.
		if (priceList==null) {
			priceList=new ArrayList();
		}
		priceList.Add(temp_Array);
	}
	private void BuyFailed(string str){
		print(str);
		cls_ObjectCClass._IOSSendMessage(0,str,"BuyFailed","Ok",string.Empty,string.Empty,string.Empty);
	}
	private void BuySuccess(string str){
		print(str);
		cls_ObjectCClass._IOSSendMessage(0,str,"BuySuccess","Ok",string.Empty,string.Empty,string.Empty);
		
		// Unknown product ids show the dialog but add no coins. ActiveGame and CoinPack1 each add
		// 100, and packs 2 to 5 add 200 to 500.
		switch (str) {
			case "com.garletor.apptest.ActiveGame":
				coinCount+=100;
				break;
			case "com.garletor.apptest.CoinPack1":
				coinCount+=100;
				break;
			case "com.garletor.apptest.CoinPack2":
				coinCount+=200;
				break;
			case "com.garletor.apptest.CoinPack3":
				coinCount+=300;
				break;
			case "com.garletor.apptest.CoinPack4":
				coinCount+=400;
				break;
			case "com.garletor.apptest.CoinPack5":
				coinCount+=500;
				break;
		}
	}
}
