/*
 * One entry in the tutorial list: SetTeachingItemInfo fills its label and icon and remembers a
 * scene name, and GameBegin stores that name in GlobalController and loads the SinglePlay scene.
 */
using UnityEngine;

public class Item_TeachingMode : MonoBehaviour
{
	public GameObject go_Item1;

	public GameObject go_Item2;

	public GameObject go_CheckStatus;

	public UISprite m_Sprite;

	private string s_LoadLevel = string.Empty;

	public void SetTeachingItemInfo(string levelName, string item1, string loadLevelName, int status = 0, string spriteName = "Ui_Mission _Icon_5")
	{
		this.m_Sprite.spriteName = spriteName;
		this.m_Sprite.gameObject.transform.localScale = new Vector3(71f, 71f, 1f);
		this.go_Item1.GetComponent<UILabel>().text = item1;
		this.s_LoadLevel = loadLevelName;
		// Status 0 hides the check mark; any other status clears the second label instead.
		if (status == 0)
		{
			this.go_CheckStatus.SetActive(false);
		}
		else
		{
			this.go_Item2.GetComponent<UILabel>().text = string.Empty;
		}
	}

	public void GameBegin()
	{
		// "Level_95" is ignored here, so that entry does nothing on tap.
		if (this.s_LoadLevel == "Level_95")
		{
			return;
		}
		GlobalController.GetThis().SetLoadLevelName(this.s_LoadLevel);
		Application.LoadLevel("SinglePlay");
	}
}
