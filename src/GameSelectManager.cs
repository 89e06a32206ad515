/*
 * Game mode and level selection screen. Start loads the saved level progress from persistent
 * storage, or creates a default set of ten levels and writes it to disk. While the overstep mode
 * is active, OnGUI draws the ten levels as a two-by-five button grid. An unlocked button stores
 * its level name in GlobalController and loads the SinglePlay scene. The mode handlers switch
 * which of the three mode panels is visible, and the scene handlers load other scenes and play the
 * click sound.
 */
using UnityEngine;

public class GameSelectManager : MonoBehaviour {
	public GameObject m_OverstepModel;
	public GameObject m_SingleModel;
	public GameObject m_MultiplyModel;

	/// <summary>
	/// OnGUI draws the level grid only while this is true. OverstepModel sets it, and SingleModel
	/// and MultiplyModel clear it.
	/// </summary>
	private bool b_OverStepModel = true;		//指定是否为 闯关模式
	private GameObject m_GlobalManager;                 //单机游戏的逻辑脚本
	private cls_PlayerLevelInfo[] playerLevelInfos;
	// Use this for initialization
	void Start () {
		if (!m_GlobalManager) {
			m_GlobalManager = GameObject.Find("GlobalManager");
		}
		System.IO.FileInfo file = new System.IO.FileInfo (Application.persistentDataPath + FileData.FileData_玩家关卡存档);  
		if (file.Exists) {
			string loadjson = System.IO.File.ReadAllText(Application.persistentDataPath+FileData.FileData_玩家关卡存档);  
			// OnGUI reads entries 0 to 9, so a loaded save must contain at least ten entries.
			playerLevelInfos = JsonFx.Json.JsonReader.Deserialize<cls_PlayerLevelInfo[]>(loadjson);
		}
		else{
			// Default progress is ten levels with zero stars, where only level 0 has status 1,
			// meaning unlocked. Saving it means later runs take the load branch.
			playerLevelInfos = new cls_PlayerLevelInfo[10];
			for(int i=0;i<10;i++){
				playerLevelInfos[i] = new cls_PlayerLevelInfo();
				playerLevelInfos[i].i_Level = i;
				playerLevelInfos[i].i_StarNum = 0;
				if(i==0){
					playerLevelInfos[i].i_Status = 1;
				}
				else{
					playerLevelInfos[i].i_Status = 0;
				}
			}
			string data =JsonFx.Json.JsonWriter.Serialize(playerLevelInfos);
			System.IO.File.WriteAllText(Application.persistentDataPath+FileData.FileData_玩家关卡存档,data);
			Debug.Log ("Write Player Data Success !");
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnGUI(){
		if(b_OverStepModel){
			for(int i=0;i<2;i++){
				for(int j=0;j<5;j++){
					// Row i and column j map to entry i*5+j. For example, row 1 and column 2 give
					// entry 7, labelled 8, drawn at x = 2*120+20 = 260 and y = 50+200 = 250.
					if(playerLevelInfos[i*5+j].i_Status==0){
						if(GUI.Button(new Rect(j*120+20,50*i+200,115,40),"LOCK:"+(i*5+j+1))){
							Debug.Log("LOCK");
						}
					}
					else{
						if(GUI.Button(new Rect(j*120+20,50*i+200,115,40),"PLAY:"+(i*5+j+1)+" Num:"+playerLevelInfos[i*5+j].i_StarNum)){
							// Level names are one-based like the labels, so entry 7 loads Level_8.
							// This call needs m_GlobalManager to have been found in Start.
							m_GlobalManager.GetComponent<GlobalController>().SetLoadLevelName("Level_"+(i*5+j+1));
							Application.LoadLevel("SinglePlay");
						}
					}
				}
			}
		}
	}


	// 播放菜单音效
	public void PlayCommonSound(){
		if (m_GlobalManager) {
			m_GlobalManager.GetComponent<GlobalController>().PlayUICommonSound();
		}
	}
	
	void OverstepModel(){

		b_OverStepModel = true;
		m_OverstepModel.SetActive (true);
		m_SingleModel.SetActive (false);
		m_MultiplyModel.SetActive (false);
		PlayCommonSound ();
	}
	
	void SingleModel(){

		b_OverStepModel = false;
		m_OverstepModel.SetActive (false);
		m_SingleModel.SetActive (true);
		m_MultiplyModel.SetActive (false);
		PlayCommonSound ();
	}
	
	void MultiplyModel(){

		b_OverStepModel = false;
		m_OverstepModel.SetActive (false);
		m_SingleModel.SetActive (false);
		m_MultiplyModel.SetActive (true);
		PlayCommonSound ();
	}

	void SenceBack(){
		Application.LoadLevel("Hall");
		PlayCommonSound ();
	}

	public void GameStart(){
		Application.LoadLevel("new_demo");
		PlayCommonSound ();
	}

	public void DeadModel(){
		Application.LoadLevel("DeadModelRoom");
		PlayCommonSound ();
	}



	public void LoadLevel1(){
		Application.LoadLevel("City_Mango_01");
		PlayCommonSound ();
	}

	public void LoadLevel2(){
		Application.LoadLevel("City_Mango_01_Level02");
		PlayCommonSound ();
	}
}
