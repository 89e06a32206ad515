/*
 * Loads asset bundles, caches their GameObject prefabs by name, and spawns copies of them.
 * LoginLoad, SingleModeLoad and MutiModeLoad each start a coroutine. The coroutine turns each
 * bundle name into a platform path with GetPlatformPath, reuses or downloads the bundle through
 * AssetBundleManager, and adds the bundle's GameObjects to hash_SceneResources; it then sets a
 * done flag. The InstantiateObject overloads read only from that table, as does InstantiateProps
 * except for the time bomb, so a spawn asked for before the matching load finishes gets null. Init
 * must run before GetThis returns anything.
 */
using UnityEngine;
using System.Collections;

public class AssetLoadManager : MonoBehaviour {
    /// <summary>
    /// Single instance reached through GetThis; it stays null until Init is called, and a later
    /// Init on another component replaces it.
    /// </summary>
    private static AssetLoadManager m_AssetLoadManager;
    public WWW[]		www_DownLoad;						//WWW

    /// <summary>
    /// Version number passed with every path to AssetBundleManager; nothing in this class changes
    /// it from 0.
    /// </summary>
    private int i_Vesion = 0;
	public string[]		s_Urls;					// Asset URL
    /// <summary>
    /// Same as s_Urls, for MutiModeLoad.
    /// </summary>
    public string[] s_MutiUrls;
    [HideInInspector]
    public AssetBundle	www_AssetBundle;
    [HideInInspector]
    public bool b_LoginLoadDone = false;
    [HideInInspector]
    public bool b_SingleModeLoadDone = false;
    [HideInInspector]
    public bool b_MutiModeLoadDone = false;
    [HideInInspector]
    public bool b_LoginRecallBack;
    /// <summary>
    /// Prefab name to GameObject prefab, filled by both loaders and read by the spawn methods; the
    /// first prefab with a given name stays and later ones are skipped.
    /// </summary>
    public Hashtable hash_SceneResources = new Hashtable();

    public void Init()
    {
        m_AssetLoadManager = this;
    }

    public static AssetLoadManager GetThis()
    {
        return m_AssetLoadManager;
    }



    public void LoginLoad()
    {
        // Loads only the character bundle; its end is signalled through b_LoginLoadDone.
        StartCoroutine(DownLoadAssetBundle("Charater.unity3d"));
    }

    public void SingleModeLoad()
    {
        // Both mode loads share DownLoadAssetBundles, so the done flag that gets set depends on
        // the loaded scene, not on which list was passed.
        StartCoroutine(DownLoadAssetBundles(s_Urls));
    }
    public void MutiModeLoad()
    {
        StartCoroutine(DownLoadAssetBundles(s_MutiUrls));
    }


    /// <summary>
    /// Coroutine for one bundle: gets it from AssetBundleManager's cache or downloads it, copies
    /// its GameObjects into hash_SceneResources, then marks the login load done.
    /// </summary>
    IEnumerator DownLoadAssetBundle(string s_Url)
    {
		string s_Path = GetPlatformPath(s_Url);
        
        AssetBundle www_AssetBundle = AssetBundleManager.getAssetBundle(s_Path, i_Vesion);
        if (!www_AssetBundle)
        {
            // Yielding on the nested coroutine pauses here until the download ends; the lookup is
            // then repeated, and a failed download leaves the bundle null.
            yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(s_Path, i_Vesion));
            www_AssetBundle = AssetBundleManager.getAssetBundle(s_Path, i_Vesion);
        }
        else
        {
            Debug.Log(s_Path + " " + "AssetBundle Already In !");
        }
        


        if (www_AssetBundle != null)
        {
            Object[] arr_Object;
            // LoadAll with typeof(GameObject) returns only GameObjects, which is what lets
            // InstantiateObject cast table entries to GameObject.
            arr_Object = www_AssetBundle.LoadAll(typeof(GameObject));
            for (int j = 0; j < arr_Object.Length; j++)
            {
                if (!hash_SceneResources.ContainsKey(arr_Object[j].name))
                {
                    hash_SceneResources.Add(arr_Object[j].name, arr_Object[j]);
                }
                else
                {
                    // A duplicate name keeps the earlier prefab; only this loader logs the clash.
                    Debug.Log("Duplication of resources : " + arr_Object[j].name);
                }
            }
            
        }

        else
        {
            Debug.Log("www_AssetBundle is null !!");
        }

        // Set even when the bundle was null, so this flag means the attempt ended, not that
        // prefabs are available.
        b_LoginLoadDone = true;


        // The name check limits the callback to the character bundle; b_LoginRecallBack must
        // already be true when the load ends.
        if (b_LoginRecallBack && s_Url == "Charater.unity3d")
        {
            if (GameObject.Find("UI_Login/LoginManager"))
            {
                // The object found at this path must carry a LoginManager component.
                GameObject.Find("UI_Login/LoginManager").GetComponent<LoginManager>().VisitorLogin();
            }
            else
            {
                Debug.Log("Something wrong ,maybe name , info mkane .");
            }
        }


        


    }

    private static string GetPlatformPath(string url)
    {
        string s_Url = string.Empty;
        if (url.IndexOf("file://") == 0 || url.IndexOf("http://") == 0)
        {
            s_Url = url;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            s_Url = "file://" +  Application.streamingAssetsPath + "/AssetBundles_Windows/" + url;
        }
		else if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			s_Url = "file://" +  Application.streamingAssetsPath + "/AssetBundles_Windows/" + url;
		}
        else if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            s_Url = "file://" + Application.streamingAssetsPath + "/AssetBundles/" + url;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            s_Url = "file://" + Application.streamingAssetsPath + "/AssetBundles_IphoneAndItouch/" + url;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            s_Url = Application.streamingAssetsPath + "/AssetBundles_Android/" + url;
        }
        else
        {
            // Other platforms fall through with an empty string, which is returned and passed on
            // to AssetBundleManager.
            Debug.Log("Plaform Bug , Info Mkane!");
        }
        return s_Url;
    }

    /// <summary>
    /// Plain concatenation, so the argument needs its own leading separator, e.g. "/data.txt".
    /// </summary>
    public static string GetAssetDataPath(string s)
    {
			string s_Url = Application.streamingAssetsPath  + s;
        return s_Url;
    }

    /// <summary>
    /// Spawns a copy of a cached prefab at the prefab's own position and rotation, or logs and
    /// returns null when the name is not in the table.
    /// </summary>
    public GameObject InstantiateObject(string s_ObjectName)
    {
        if (hash_SceneResources.ContainsKey(s_ObjectName))
        {
            GameObject go_Object;
            go_Object = (GameObject)Instantiate((GameObject)hash_SceneResources[s_ObjectName]);
            // Renaming drops the "(Clone)" suffix Unity adds, so the copy's name matches its table
            // key.
            go_Object.name = s_ObjectName;
            return go_Object;
        }
        else
        {
            Debug.Log("NO THIS OBJECT RESOURCE: " + s_ObjectName);
            return null;
        }

    }

    /// <summary>
    /// Same lookup and rename, placed at the given position with no rotation.
    /// </summary>
    public GameObject InstantiateObject(string s_ObjectName, Vector3 vec_ObjectPosition)
    {
        if (hash_SceneResources.ContainsKey(s_ObjectName))
        {
            GameObject go_Object;
            go_Object = (GameObject)Instantiate((GameObject)hash_SceneResources[s_ObjectName], vec_ObjectPosition, Quaternion.identity);
            go_Object.name = s_ObjectName;
            return go_Object;
        }
        else
        {
            Debug.Log("NO THIS OBJECT RESOURCE: " + s_ObjectName);
            return null;
        }
    }

    /// <summary>
    /// Most general overload; InstantiateProps spawns through this one.
    /// </summary>
    public GameObject InstantiateObject(string s_ObjectName,Vector3 vec_ObjectPosition, Quaternion qua_Rotation)
    {
        if (hash_SceneResources.ContainsKey(s_ObjectName))
        {
            GameObject go_Object;
            go_Object = (GameObject)Instantiate((GameObject)hash_SceneResources[s_ObjectName], vec_ObjectPosition, qua_Rotation);
            go_Object.name = s_ObjectName;
            return go_Object;
        }
        else
        {
            Debug.Log("NO THIS OBJECT RESOURCE: " + s_ObjectName);
            return null;
        }
    }

    

    /// <summary>
    /// Maps a prop ID to a prefab name and spawns it at (x, y, z) with no rotation. It returns null
    /// for an unknown ID or for a prefab missing from the table. The case labels are enum_Prop_ID
    /// members matched against an int, so they are integer constants.
    /// </summary>
    public GameObject InstantiateProps(int id, float x, float y, float z)
    {
        string s_Source = string.Empty;

        switch (id)
        {

            case enum_Prop_ID.prop_Wing:
                s_Source = "Pr_Wing";
                break;
            case enum_Prop_ID.prop_TurtleShell:
                s_Source = "Pr_TurtleShell";
                break;
            case enum_Prop_ID.prop_Portal:
                s_Source = "Pr_Portal";
                break;
            case enum_Prop_ID.prop_Ice:
                s_Source = "Pr_Ice";
                break;
            case enum_Prop_ID.prop_Banana:
                s_Source = "Pr_Banana";
                break;
            case enum_Prop_ID.prop_Sprite:
                s_Source = "Pr_Sprite";
                break;
            case enum_Prop_ID.prop_Coin:
                s_Source = "Pr_Coin";
                break;
            case enum_Prop_ID.prop_DiamondCover:
                s_Source = "Pr_DiamondCover";
                break;
            case enum_Prop_ID.prop_Electric_01:
                s_Source = "Pr_Electric_01";
                break;
            case enum_Prop_ID.prop_SnatchHamb:
                s_Source = "Pr_SnatchHamb";
                break;
            case enum_Prop_ID.prop_Hamburg:
                s_Source = "Pr_Hamburg";
                break;
            case enum_Prop_ID.prop_HamburgRed:
                s_Source = "Pr_HamburgRed";
                break;
            case enum_Prop_ID.prop_HamburgTeamRed:
                s_Source = "Pr_HamburgTeamRed";
                break;
            case enum_Prop_ID.prop_HamburTeamBlue:
                s_Source = "Pr_HamburgTeamBlue";
                break;
            case enum_Prop_ID.prop_Hamburg_0:
                s_Source = "Pr_Hamburg_0";
                break;
            case enum_Prop_ID.prop_Hamburg_1:
				s_Source = "Pr_Hamburg_1";
                break;
            case enum_Prop_ID.prop_Hamburg_2:
				s_Source = "Pr_Hamburg_2";
                break;
            case enum_Prop_ID.prop_Hamburg_3:
				s_Source = "Pr_Hamburg_3";
                break;
            case enum_Prop_ID.prop_Hamburg_4:
				s_Source = "Pr_Hamburg_4";
                break;
            case enum_Prop_ID.prop_Hamburg_5:
				s_Source = "Pr_Hamburg_5";
                break;
            case enum_Prop_ID.prop_Hamburg_6:
                s_Source = "Pr_Hamburg_6";
                break;
            case enum_Prop_ID.prop_Hamburg_7:
                s_Source = "Pr_Hamburg_7";
                break;
            case enum_Prop_ID.prop_Hamburg_8:
                s_Source = "Pr_Hamburg_8";
                break;
            case enum_Prop_ID.prop_Hamburg_9:
                s_Source = "Pr_Hamburg_9";
                break;
            case enum_Prop_ID.prop_Hamburg_10:
                s_Source = "Pr_Hamburg_10";
                break;


                // Authkit
            case enum_Prop_ID.bomb_AuthKit_Electric_Grid:
                s_Source = "Pr_Electic_Grid";
                break;
            // Some prefab names differ from their case names, e.g. ConfusingBomb spawns
            // Pr_NormalBomb and Effect_02 spawns Pr_SmokeBomb; the string is what gets looked up.
            case enum_Prop_ID.bomb_AuthKit_ConfusingBomb:
                s_Source = "Pr_NormalBomb";
                break;
            case enum_Prop_ID.bomb_AuthKit_TimeBomb:
                s_Source = "Pr_TimeBomb";
                break;
            case enum_Prop_ID.bomb_AuthKit_Effect_02:
                s_Source = "Pr_SmokeBomb";
                break;

            case enum_Prop_ID.bomb_AuthKit_Sprite_Smoke:
                s_Source = "Pr_Sprite_Smoke";
                break;

            case enum_Prop_ID.bomb_AuthKit_Sprite_Dizzy:
                s_Source = "Pr_Sprite_Dizzy";
                break;

            case enum_Prop_ID.bomb_AuthKit_Sprite_SpeedUp:
                s_Source = "Pr_Sprite_SpeedUp";
                break;

            case enum_Prop_ID.bomb_AuthKit_Sprite_Frozen:
                s_Source = "Pr_Sprite_Frozen";
                break;

            case enum_Prop_ID.bomb_AuthKit_Sprite_Bubble:
                s_Source = "Pr_Sprite_Bubble";
                break;

            case enum_Prop_ID.bomb_AuthKit_Sprite_Shield:
                s_Source = "Pr_DefensiveShield";
                break;

            case enum_Prop_ID.bomb_AuthKit_Ghost:
                s_Source = "Pr_Ghost";
                break;



            case enum_Prop_ID.treasure_Normal:
                s_Source = "Pr_Treasure_Normal";
                break;
            case enum_Prop_ID.treasure_Good:
                s_Source = "Pr_Treasure_Good";
                break;
            case enum_Prop_ID.treasure_Legend:
                s_Source = "Pr_Treasure_Legend";
                break;
            // Unknown IDs leave s_Source empty, which the check below turns into a null return.
            default:
                Debug.Log("No This Prop,Please Info mkane");
                break;

        }

        if (s_Source == string.Empty)
        {
            Debug.Log("Wrong Prop ID !!");
            return null;
        }
		
		GameObject go_Temp = null;
		// The time bomb is loaded from a Resources folder, not from the bundle table, so it does
		// not depend on any bundle load.
		if( id == enum_Prop_ID.bomb_AuthKit_TimeBomb){
			go_Temp = (GameObject)Instantiate(Resources.Load(s_Source), new Vector3(x, y, z), Quaternion.identity);
		}else{
            go_Temp = InstantiateObject(s_Source, new Vector3(x, y, z), Quaternion.identity);	
		}
		     

        if (go_Temp != null)
        {
            // Renamed again so both spawn paths end with the prefab name and no clone suffix.
            go_Temp.name = s_Source;
        }
        return go_Temp;

    }


    /// <summary>
    /// Loads the given bundles one after another, each waiting for its own download, and adds every
    /// GameObject not yet in the table; an empty array goes straight to the done flag.
    /// </summary>
    IEnumerator DownLoadAssetBundles(string[] temp_Urls)
    {
        www_DownLoad = new WWW[temp_Urls.Length];
        for (int i = 0; i < temp_Urls.Length; i++)
        {
            string s_Path = GetPlatformPath(temp_Urls[i]);
            www_AssetBundle = AssetBundleManager.getAssetBundle(s_Path, i_Vesion);
            if (!www_AssetBundle)
            {
                yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(s_Path, i_Vesion));
                www_AssetBundle = AssetBundleManager.getAssetBundle(s_Path, i_Vesion);
            }
            else
            {
                Debug.Log(s_Path + " " + "AssetBundle Already In !");
            }

            if (www_AssetBundle != null)
            {
                Object[] arr_Object;
                arr_Object = www_AssetBundle.LoadAll(typeof(GameObject));
                for (int j = 0; j < arr_Object.Length; j++)
                {
                    // Duplicates are skipped silently here.
                    if (!hash_SceneResources.ContainsKey(arr_Object[j].name))
                    {
                        hash_SceneResources.Add(arr_Object[j].name, arr_Object[j]);
                    }
                }
            }
            else
            {
                Debug.Log("www_AssetBundle is null !!");
            }
        }
        Debug.Log("Load All Assets Done !! ");

        // The scene named "SinglePlay" sets the single-mode flag; any other scene sets the
        // multi-mode flag, whichever URL list was loaded.
        if (Application.loadedLevelName == "SinglePlay")
        {
            b_SingleModeLoadDone = true;
        }
        else
        {
            b_MutiModeLoadDone = true;
        }
        
    }









}
