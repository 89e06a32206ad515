/*
 * Loading screen that shows one picture pair and one title and text, chosen by the level number.
 */
using UnityEngine;

public class UI_GameLoading : MonoBehaviour
{
    public string[] s_Titles;
    public string[] s_Contents;
    public UILabel pic_Title;
    public UILabel pic_Content;
    public GameObject[] LevelsMainPics;
    public GameObject[] LevelsChildPics;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < LevelsMainPics.Length; i++)
        {
            if (LevelsMainPics[i].activeSelf) LevelsMainPics[i].SetActive(false);
            if (LevelsChildPics[i].activeSelf) LevelsChildPics[i].SetActive(false);
        }
        int LevelID = 0;
        if (GlobalController.GetThis())
        {
            // Substring(6) removes the "Level_" prefix, so "Level_4" gives index 3. Without a
            // GlobalController the index stays 0.
            LevelID = System.Convert.ToInt32(GlobalController.GetThis().GetLoadLevelName().Substring(6)) - 1;
        }
        // Indexes past the last picture fall back to the last one. s_Titles, s_Contents and
        // LevelsChildPics must be at least as long as LevelsMainPics.
        if (LevelID > LevelsMainPics.Length - 1) LevelID = LevelsMainPics.Length - 1; 
        LevelsMainPics[LevelID].SetActive(true);
        LevelsChildPics[LevelID].SetActive(true);
        pic_Title.text = s_Titles[LevelID];
        pic_Content.text = s_Contents[LevelID];

    }
}
