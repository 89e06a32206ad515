/*
 * Shows one seated player's card: head icon, name, level, ready or playing status, a timed chat
 * bubble and a 3D model wearing the player's equipment. Awake creates an empty holder under this
 * object. IntialPlayerInfo fills the labels, then runs the equip update and ResetAnimationInShop
 * on that holder, and ShowEquip repeats only the model part. equipPointGO is passed by ref into
 * the equip update and then replaced with the points read back from the model.
 */
using UnityEngine;
using System.Collections;

public class cls_PlayerInfoShow : MonoBehaviour {
	private GameObject m_playerGO;
	public UISprite m_spriteHead;
	public GameObject m_playerNameGO;
	public GameObject m_playerLevelGO;
	public GameObject m_Label_playerStateGO;
	public GameObject m_chatFrame;
	public UILabel m_ChatMsg;
	public GameObject m_Label_planeStateGO;
	public AnimationClip m_PlayerAniClip;
	public Vector3 vec_LocalScale;
	public Vector3 vec_LocalEular;
	public Vector3 vec_LocalPosition;
	private GameObject[] equipPointGO;

	void Awake () {
		// Seven slots are allocated here, but ResetAnimationInShop replaces the array with
		// whatever ShopUI.GetEquipPointsParent returns.
		equipPointGO = new GameObject[7];
		m_playerGO = new GameObject();
		m_playerGO.transform.parent = transform;
		m_playerGO.transform.localPosition = vec_LocalPosition;
		m_playerGO.transform.localEulerAngles = vec_LocalEular;
		m_playerGO.transform.localScale = vec_LocalScale;
	}

	public void ResetAnimationInShop () {
		// Needs a child at index 0 that holds the Bip01/Bip01 Prop1/objBox01 path; if Find returns
		// null, the .gameObject access throws.
		m_playerGO.transform.GetChild(0).Find("Bip01/Bip01 Prop1/objBox01").gameObject.SetActive(false);
		
		//change run->stand
		m_PlayerAniClip.wrapMode = WrapMode.Loop;
		if (m_playerGO.transform.GetChild(0).animation == null)
		{
			m_playerGO.transform.GetChild(0).gameObject.AddComponent<Animation>();
		}

		m_playerGO.transform.GetChild(0).animation.AddClip(m_PlayerAniClip, "stand");
		print(m_playerGO.transform.GetChild(0).name);
		m_playerGO.transform.GetChild(0).animation.Play("stand");

		equipPointGO = ShopUI.GetEquipPointsParent (m_playerGO);
	}

	/// <summary>
	/// The head id is raised by one before it is appended to the prefix, so headImageId 0 picks the
	/// sprite whose name ends in 1.
	/// </summary>
	public void IntialPlayerInfo (MSG_AnimalDeskRole playerInfo) {
		
		//设置头像
		m_spriteHead.spriteName = ImageName.ImageName_HeadIcon + (playerInfo.animal.headImageId+1);

		//设置Name
		m_playerNameGO.GetComponent<UILabel>().text = playerInfo.animal.userName;

		//设置Level
		m_playerLevelGO.GetComponent<UILabel>().text = playerInfo.animal.grade.ToString();

		switch ((RoomState)playerInfo.status)
		{
		case RoomState.玩家已准备:
			ShowReadyIcon ();
			break;
		case RoomState.玩家未准备:
			HideReadyIcon();
			break;
		case RoomState.游戏进行中:
			ShowInGaming();
			break;
		}
		
		// Equipment is applied before ResetAnimationInShop, so the stand animation and the equip
		// points are read from the model as it is after this update.
		ShopUI.UpdateToMyEquip(m_playerGO,null, ref equipPointGO, playerInfo.animal.equips, false);		
		ResetAnimationInShop();
	}

	public void ShowEquip (int[] equips) {
		ShopUI.UpdateToMyEquip (m_playerGO, null, ref equipPointGO, equips, false);
		ResetAnimationInShop();
	}

	public IEnumerator ShowChatMsg (string chatMessage) {
		// If a message is already showing, this call clears it instead of showing chatMessage;
		// either way the frame is hidden three seconds later.
		if (!string.IsNullOrEmpty(m_ChatMsg.text)) {
			StopCoroutine("ShowChatMsg");
			m_ChatMsg.text = string.Empty;
			m_chatFrame.SetActive (false);
		} else {
			m_ChatMsg.text = chatMessage;
			m_chatFrame.SetActive (true);
		}
		yield return new WaitForSeconds(3f);
		m_ChatMsg.text = string.Empty;
		m_chatFrame.SetActive (false);
	}
	
	public void ShowReadyIcon () {
		string readyStr = string.Empty;
		switch (GlobalController.current_Language) {
			case Language.CN:
			readyStr = "准备中";
				break;
			case Language.EN:
			readyStr = "Ready";
				break;
		}
		m_Label_playerStateGO.GetComponent<UILabel>().text = readyStr;
		m_Label_planeStateGO.SetActive (true);
	}
	public void HideReadyIcon () {	
		m_Label_playerStateGO.GetComponent<UILabel>().text = string.Empty;
		m_Label_planeStateGO.SetActive (false);
	}
	public void ShowInGaming () {
		string gamingStr = string.Empty;
		switch (GlobalController.current_Language) {
		case Language.CN:
			gamingStr = "游戏中";
			break;
		case Language.EN:
			gamingStr = "Playing";
			break;
		}
		m_Label_playerStateGO.GetComponent<UILabel>().text = gamingStr;
		m_Label_planeStateGO.SetActive (true);
	}


	// Update is called once per frame
	void Update () {
	
	}
}
