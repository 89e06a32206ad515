/*
 * Fills one chat row from an MSG_Chat: head icon, sender label, colour-tagged message text and the
 * display time. SetLabel is the only entry point, and calling it again refills the row.
 */
using UnityEngine;

public class ChatItem : MonoBehaviour
{

	public GameObject m_chatLabel;
	public GameObject m_Time;
	public GameObject m_from;
	public GameObject m_speakerGO;
	public UISprite  m_head;
	
	public void SetLabel (MSG_Chat chat)
	{
		// Head values start from zero while sprite numbering starts from one, so head 0 selects
		// ImageName_HeadIcon + "1".
		m_head.spriteName =ImageName.ImageName_HeadIcon+ (chat.head+1);
		string mesString = string.Empty;
		// Room chat shows the sender name followed by the message text.
		m_from.GetComponent<UILabel>().text = "［" +chat.srcName +"］:";
		// Each message is Base64-decoded and wrapped in NGUI colour tags ([rrggbb] … [-]). The
		// speaker object is destroyed for every flag except 喇叭消息, which activates it instead. A
		// flag outside these cases leaves the text empty and the speaker object untouched.
		switch ((enum_ChatFlag)(chat.flag))
		{
		case enum_ChatFlag.房间公聊:
			mesString = "[ff0000]" + chat.srcName + ":[-]" + cls_Base64.DecodeBase64(chat.msg);
			if (m_speakerGO)
			{
				GameObject.Destroy(m_speakerGO);
			}
			break;
		case enum_ChatFlag.世界公聊:
			mesString = "[ffff00]［世界］:" + cls_Base64.DecodeBase64(chat.msg) + "[-]";
			if (m_speakerGO)
			{
				GameObject.Destroy(m_speakerGO);
			}
			break;
		case enum_ChatFlag.私聊:
			mesString = "[ff0000]［" +chat.destName+"］:[-]" + cls_Base64.DecodeBase64(chat.msg);
			if (m_speakerGO)
			{
				GameObject.Destroy(m_speakerGO);
			}
			break;
		case enum_ChatFlag.系统消息:
			mesString = "[00ff00]" + chat.srcName + ":[-]" + cls_Base64.DecodeBase64(chat.msg);
			if (m_speakerGO)
			{
				GameObject.Destroy(m_speakerGO);
			}
			break;
		case enum_ChatFlag.喇叭消息:
			mesString = "[ffff00]        :" + cls_Base64.DecodeBase64(chat.msg) + "[-]";
			if (m_speakerGO)
			{
				m_speakerGO.SetActive(true);
			}
			break;
		}
		m_chatLabel.GetComponent<UILabel>().text = mesString;
		// The time is the local clock when the row is filled, not a time carried in the message.
		m_Time.GetComponent<UILabel>().text = System.DateTime.Now.ToString("HH:mm:ss");
	}
}
