/*
 * Leaderboard screen with one checkbox per leaderboard type. Each type's rank list is cached in a
 * Hashtable keyed by type. OnActivate finds the checked box and either draws its cached list or
 * asks the server for it. The server's reply comes into the public ShowLeaderBoardList overload,
 * which caches it and redraws the current box. The private overload rebuilds the grid rows from a
 * prefab. A static reference, set in Start and cleared in OnDestroy, gives other code the live
 * instance, and the return button clears the cache and hands control back to the hall.
 */
using System.Collections;
using UnityEngine;


public class UI_LeaderBoard : MonoBehaviour
{
    public GameObject[] checkboxGO;
    public UILabel label_LeaderBoardName;
    public UILabel label_Time;

    public GameObject gridGO;

    public UIScrollBar scrollBar;

    /// <summary>
    /// Index of the checked box found by the last OnActivate; it stays 0 until then.
    /// </summary>
    private int currentActiveCheckBox;

    /// <summary>
    /// Null before Start runs and after OnDestroy, so Get_UI_Leaderboard callers must check it.
    /// </summary>
    private static UI_LeaderBoard leaderBord;

    /// <summary>
    /// Keys are list types (ranklist.t) when stored but checkbox indexes when looked up, so a
    /// checkbox index must equal its list's type value for cached lists to be found.
    /// </summary>
    private Hashtable leaderBoradHT;
    public static UI_LeaderBoard Get_UI_Leaderboard()
    {
        return leaderBord;
    }

    void Start()
    {
        gameObject.name="UI_Hall_Leaderboard";

        UICamera.SetEnableCameraByTag("Camera_LeaderBoard");

        leaderBoradHT = new Hashtable();

        leaderBord = this;
    }


    void OnDestroy()
    {
        leaderBord = null;
    }

    void Update()
    {
    }

    /// <summary>
    /// When several boxes are checked, each one is drawn or requested and the last one ends up in
    /// currentActiveCheckBox. Passing false does nothing.
    /// </summary>
    public void OnActivate(bool active)
    {
        if (active)
        {
            for (int i = 0; i < checkboxGO.Length; i++)
            {
                if (checkboxGO[i].GetComponent<UICheckbox>().isChecked)
                {
                    currentActiveCheckBox = i;

                    if (leaderBoradHT!=null&&leaderBoradHT.Contains(i))
                    {

                        ShowLeaderBoardList(i);
                    }
                    else
                    {
                        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRequestLeaderboards(i);
                    }
                }
             
            }
         
        }
        
    }

    /// <summary>
    /// Server reply handler: replaces any cached list of the same type, then redraws whatever
    /// checkbox is current if its list is cached, which may differ from the type that just arrived.
    /// </summary>
    public void ShowLeaderBoardList(MGS_RankDataList ranklist)
    {
        if (leaderBoradHT == null) { leaderBoradHT = new Hashtable(); }

        // Hashtable.Add throws on an existing key, so an older list of the same type is removed
        // first.
        if (leaderBoradHT.Contains(ranklist.t)) { leaderBoradHT.Remove(ranklist.t); }

        leaderBoradHT.Add(ranklist.t, ranklist);

        if (leaderBoradHT.Contains(currentActiveCheckBox)) { ShowLeaderBoardList(currentActiveCheckBox); }
    }


    /// <summary>
    /// The Hashtable indexer returns null for a missing key, which would fail on ranklist.t, so
    /// both callers check Contains first.
    /// </summary>
    private void ShowLeaderBoardList(int checkBoxID)
    {
        MGS_RankDataList ranklist = (MGS_RankDataList)leaderBoradHT[checkBoxID];


        label_LeaderBoardName.text = RankType.strRank[ranklist.t];
        // Destroy is deferred to the end of the frame, so the old rows are still children while
        // the new ones are added.
        foreach (Transform t in gridGO.transform)
        {
            Destroy(t.gameObject);
        }
        // Resets the scroll bar, the grid's y of 140.5 and the clip-range centre y of -185
        // together, so a redrawn list starts at the top.
        scrollBar.scrollValue = 0.0f;

        gridGO.transform.localPosition = new Vector3(gridGO.transform.localPosition.x, 140.5f, gridGO.transform.localPosition.z);
        gridGO.transform.GetComponent<UIPanel>().clipRange = new Vector4(gridGO.transform.GetComponent<UIPanel>().clipRange.x, -185f,
            gridGO.transform.GetComponent<UIPanel>().clipRange.z, gridGO.transform.GetComponent<UIPanel>().clipRange.w);


        Object LeaderBoard_item_rescource = Resources.Load("Prefabs/UI/UI_leaderboardItem");
        for (int i = 0; i < ranklist.list.Count; i++)
        {
            GameObject item_obj = Instantiate(LeaderBoard_item_rescource) as GameObject;
            item_obj.transform.parent = gridGO.transform;
            // Rows are stacked 90 units apart downward: row 0 at y 0, row 2 at y -180.
            item_obj.transform.localPosition = new Vector3(0, -90f * i, -2f);
            item_obj.transform.localScale = new Vector3(1f, 1f, 1f);

           
            item_obj.name = "UI_Item" + i;
            
            // Displayed ranks are 1-based, so the first list entry is shown as rank 1.
            item_obj.GetComponent<LeaderBoardItem>().IntialItem(ranklist.list[i], i + 1);

        }
    }



    public void CallBackButtonReturn()
    {
        leaderBoradHT.Clear();
        UICamera.ReturnBackUICameraEX();
        // The hall is reinitialized only if a HallManager object exists; the screen is destroyed
        // either way.
        GameObject hm = GameObject.Find("HallManager");
        if (hm)
        {
            hm.GetComponent<HallManager>().InitGameHall();
        }

        Destroy(gameObject);
    }

}
