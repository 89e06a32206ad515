/*
 * Loads per-object UI layout and localized text from JSON files and applies them down the
 * transform tree. Start launches a language coroutine and/or a layout coroutine according to two
 * flags. Each coroutine builds a file path from the object's name, with "(Clone)" removed and a
 * prefix taken from GlobalController. On Android it fetches the file with WWW; elsewhere it reads
 * it with File. The JSON is deserialized with JsonFx and applied recursively, matching child names
 * to keys in nested dictionaries. The component then removes itself.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using JsonFx.Json;

public class AutoAdapted:MonoBehaviour
{
	//---------------------------------------------
	private bool isLoadLanguage = false;
	//现支持的手机型号
	private int currentPlantform = 0;   // 0 ： 960-640   1：1024-768
	
	//用户手机是否在读取坐标
	private bool isLoadPosition = true;
	//---------------------------------------------
	private string s_LoadPositionData = string.Empty;

	/// <summary>
	/// The flags are read in Start, so SetIsLoadLanguageOrPosition right after AddComponent still
	/// counts.
	/// </summary>
	void Start() {
		if(isLoadLanguage)
		{
			StartCoroutine(LoadLanguage());
		}
		if(isLoadPosition)
		{
			StartCoroutine(LoadPostion());
		}
	}
	
	//--------------------------------------------------------------
	IEnumerator LoadLanguage ()
	{
		// The file is keyed by the object name minus the "(Clone)" suffix, so "Panel_Main(Clone)"
		// and "Panel_Main" read the same "<language>_Panel_Main.txt".
		string strtmp = transform.name;
		strtmp = strtmp.Replace ("(Clone)", string.Empty);
		strtmp = AssetLoadManager.GetAssetDataPath ("/GUILanguage/" + (GlobalController.current_Language).ToString () + "_" + strtmp + ".txt");

		// While the request is pending, the child named "Camera" under the root is disabled. It is
		// re-enabled afterwards whether or not the request failed.
		if (Application.platform == RuntimePlatform.Android) {
			if (transform.root.Find ("Camera") && transform.root.Find ("Camera").GetComponent<Camera> ()) {
				transform.root.Find ("Camera").GetComponent<Camera> ().enabled = false;
			}
			WWW www = new WWW (strtmp);
			yield return www;
			// If the request fails, no text is applied and the component is only removed by the
			// step at the end.
			if (String.IsNullOrEmpty (www.error)) {
				string strContent = www.text;

				GUILanguage pram = JsonReader.Deserialize<GUILanguage> (strContent);
				SettingLanguage (pram, gameObject);
			}
			if (transform.root.Find ("Camera") && transform.root.Find ("Camera").GetComponent<Camera> ()) {
				transform.root.Find ("Camera").GetComponent<Camera> ().enabled = true;
			}
		} else {
			FileInfo fi = new FileInfo (strtmp);
			if (fi.Exists) {
				string strContent = File.ReadAllText (strtmp);

				GUILanguage languge = JsonReader.Deserialize<GUILanguage> (strContent);
				SettingLanguage (languge, gameObject);
			} else {
				// A missing file on other platforms removes this component at once.
				Destroy (this);
			}
		}
		// When layout loading is also on, LoadPostion is left to remove the component, because
		// destroying it here would also stop that coroutine.
		if (!isLoadPosition) Destroy (this);
	}
	
	//------------------------------------------------------------------
	void LoadPostionFromResource ()
	{
		string strtmp = transform.name;
		strtmp = strtmp.Replace ("(Clone)", string.Empty);
		// The Resources path has no file extension and uses the device-generation prefix in place
		// of a language. A missing asset leads straight to Destroy.
		strtmp = "Text/GUIData/" + GlobalController.GetThis ().currentIOS_Genaration.ToString () + "_" + strtmp;

		UnityEngine.Object obj = Resources.Load (strtmp);
		if (obj) {
			TextAsset text = obj as TextAsset;

			string strContent = text.text;
			GUIPramater pram = JsonReader.Deserialize <GUIPramater> (strContent);
			SettingPostion (pram,gameObject);
			Debug.Log ("读取坐标成功");
		}
		Destroy (this);
	}

	IEnumerator LoadPostion () {
		string strtmp = transform.name;
		strtmp = strtmp.Replace ("(Clone)", string.Empty);
		// The prefix comes from the current device generation, e.g.
		// "/GUIData/<generation>_Panel_Main.txt" resolved through AssetLoadManager.
		strtmp = AssetLoadManager.GetAssetDataPath ("/GUIData/" + GlobalController.GetThis ().currentIOS_Genaration.ToString () + "_" + strtmp + ".txt");
		
		if (Application.platform == RuntimePlatform.Android) {
			if (transform.root.Find ("Camera") && transform.root.Find ("Camera").GetComponent<Camera> ()) {
				transform.root.Find ("Camera").GetComponent<Camera> ().enabled = false;
			}
			WWW www = new WWW (strtmp);
			yield return www;
			if (String.IsNullOrEmpty (www.error)) {
				s_LoadPositionData = www.text;
				GUIPramater pram = JsonReader.Deserialize<GUIPramater> (s_LoadPositionData);
				SettingPostion (pram, gameObject);
			} else {
				TestAndroid.debug(www.error);
			}
			if (transform.root.Find ("Camera") && transform.root.Find ("Camera").GetComponent<Camera> ()) {
				transform.root.Find ("Camera").GetComponent<Camera> ().enabled = true;
			}
		} else {
			FileInfo fi = new FileInfo (strtmp);
			if (fi.Exists) {
				s_LoadPositionData = File.ReadAllText (strtmp);
				GUIPramater pram = JsonReader.Deserialize<GUIPramater> (s_LoadPositionData);
				SettingPostion (pram, gameObject);
				Debug.Log ("读取坐标成功");
			} else {
				Destroy (this);
			}
		}
		// The component removes itself after one load attempt, whatever the outcome.
		Destroy (this);
	}

	//****************************************
	public void SetIsLoadLanguageOrPosition (bool isLang,bool isPos = false)
	{
		isLoadLanguage = isLang;
		isLoadPosition = isPos;
	}
	//-----------------------------------------------
	//Postion
	private void SettingPostion (GUIPramater pram, GameObject parentGO)
	{
		// An object tagged "UI_ignoreAdapter" keeps its own scale and position, but its children
		// are still visited.
		if (parentGO.tag != "UI_ignoreAdapter") {
			// On a UIRoot, v2_s.x becomes the manual height, truncated by the cast (767.9 becomes
			// 767), and v2_s.y is unused. Other objects take v2_s as their x/y scale, and z is
			// preserved.
			if (parentGO.transform.GetComponent<UIRoot> () != null) {
				parentGO.transform.GetComponent<UIRoot> ().manualHeight = (int)pram.v2_s.x;
			} else {
				parentGO.transform.localScale = new Vector3 (pram.v2_s.x, pram.v2_s.y, parentGO.transform.localScale.z);
			}

			parentGO.transform.localPosition = new Vector3 (pram.v2_p.x, pram.v2_p.y, parentGO.transform.localPosition.z);
		}
		
		// Only children whose names are keys in ht_c are visited, and a null ht_c stops the
		// descent. Siblings with the same name all receive the same entry.
		for (int i=0; i<parentGO.transform.GetChildCount(); i++) {
			if (pram.ht_c != null && pram.ht_c.ContainsKey (parentGO.transform.GetChild (i).name)) {
				GUIPramater p = pram.ht_c [parentGO.transform.GetChild (i).name];
				SettingPostion (p, parentGO.transform.GetChild (i).gameObject);
			}
		}
	}
	
	//Language
	//判断根节点自身
	private void SettingLanguage (GUILanguage lang, GameObject parentGO)
	{
		// An empty t1 leaves this object untouched but still descends. Only the first matching
		// component type, in this order, is changed.
		if (!String.IsNullOrEmpty(lang.t1)) {
			if (parentGO.GetComponent<UILabel> () != null) {
				parentGO.GetComponent<UILabel> ().text = lang.t1;
			} else if (parentGO.GetComponent<UISprite> () != null) {
				parentGO.GetComponent<UISprite> ().spriteName = lang.t1;
			} else if (parentGO.GetComponent<UIImageButton> () != null) {
				// Only image buttons use t2 and t3, as the hover and pressed sprites.
				parentGO.GetComponent<UIImageButton> ().normalSprite = lang.t1;
				parentGO.GetComponent<UIImageButton> ().hoverSprite = lang.t2;
				parentGO.GetComponent<UIImageButton> ().pressedSprite = lang.t3;
			} else if (parentGO.GetComponent<UITexture> () != null) {
				// The texture is looked up under "UI/" in Resources. A missing asset or a
				// non-Texture2D result leaves the current texture in place.
				UnityEngine.Object obj = Resources.Load ("UI/" + lang.t1);
	
				Texture2D tx2 = obj as Texture2D;
				if (tx2 != null) {
					parentGO.GetComponent<UITexture> ().mainTexture = tx2;
				}
			}else if(parentGO.GetComponent<UISlicedSprite>() != null){
				parentGO.GetComponent<UISlicedSprite>().spriteName = lang.t1;
			}
		}
		for (int i=0; i<parentGO.transform.GetChildCount(); i++) {
			// Children are matched by name against the keys of l, following the same rule as
			// SettingPostion.
			if (lang.l!= null && lang.l.ContainsKey (parentGO.transform.GetChild (i).name)) {
				GUILanguage l = lang.l [parentGO.transform.GetChild (i).name];
				SettingLanguage (l, parentGO.transform.GetChild (i).gameObject);
			}
		}
		
	}
	
}
