/*
 * Opens a panda head's mouth by morph weights tied to carried food and body speed. Start loads
 * per-channel weights from a JSON file, and Init finds the head's morph components and the player
 * controller. Update acts only once both have succeeded, turning one clamped percent per frame
 * into each channel's weight.
 */
using UnityEngine;
using System.Collections;

public class MorGamePlaying : MonoBehaviour {


	private bool b_Init;
	private bool b_LoadDoneJson;
	private MorpherJsonInfo m_Mor;
	private MegaMorph mor;
	private MegaModifyObject mc;
	private float f_CurPecent;
	//component
	private SinglePlayerController m_Single;
	private PlayerController3 m_Muti;

	private GameObject go_Player;

	/// <summary>
	/// Speed/MaxSpeed 关联嘴巴
	/// FoodNumber/2 关联嘴巴
	/// </summary>
	private float f_MaxSpeed=5;
	//=========================
	//Control Change		 Speed/MaxSpeed  Food/2  (Mul 2)
	//=========================

	IEnumerator Start () {
		// On Android the asset path is read through WWW, elsewhere straight from disk; either way
		// the load finishes before b_LoadDoneJson can be set.
		if(Application.platform==RuntimePlatform.Android)
		{
			WWW www= new WWW(AssetLoadManager.GetAssetDataPath("/JsonData/Morpher/zhangzui2.json"));
			yield return www;
			m_Mor =JsonFx.Json.JsonReader.Deserialize<MorpherJsonInfo>(www.text);
		}else
		{
			string data = System.IO.File.ReadAllText(AssetLoadManager.GetAssetDataPath("/JsonData/Morpher/zhangzui2.json"));
			m_Mor = JsonFx.Json.JsonReader.Deserialize<MorpherJsonInfo>(data);
		}

		// An empty channel list leaves b_LoadDoneJson false, so the mouth never moves.
		if(m_Mor.i_Chan.Length>0)
		{
			b_LoadDoneJson=true;
		}
	}
	
	void Update () {
		if(b_Init && b_LoadDoneJson)
		{
			if(m_Single)
			{
				// Example: 10 foods at speed 2.5 with max 5 gives 0.03*10 + 1.3*2.5/5 = 0.95; the
				// value is never negative, so only the top needs clamping.
				f_CurPecent=0.03f*m_Single.m_FoodsList.Count+1.3f*rigidbody.velocity.magnitude/f_MaxSpeed;
			}else
			{
				f_CurPecent=0.03f*m_Muti.m_FoodsList.Count+1.3f*rigidbody.velocity.magnitude/f_MaxSpeed;
			}
			if(f_CurPecent>1)
			{
				f_CurPecent=1;
			}
			Play (f_CurPecent);
		}
	}

	public void Init(GameObject go)
	{
		go_Player=go;
		mor=go_Player.transform.Find("Ca_Panda_Head_01").GetComponent<MegaMorph>();
		mc=go_Player.transform.Find("Ca_Panda_Head_01").GetComponent<MegaModifyObject>();
		if(!mor ||  !mc)
		{

			Debug.Log("Morpher Init False ! Resource Lost !");
			return;
		}
		mc.enabled=true;
		if(GetComponent<SinglePlayerController>())
		{
			m_Single=GetComponent<SinglePlayerController>();
			f_MaxSpeed=m_Single.f_MaxSpeed;
		}else
		{
			m_Muti=GetComponent<PlayerController3>();
			f_MaxSpeed=m_Muti.f_MaxSpeed;
		}
		if(mor && mc)
		{
			b_Init=true;
		}else
		{
			Debug.Log("Morpher init fasle !!!!!");
		}
	}

	private void Play(float percent)
	{
		for(int i=0;i<m_Mor.i_Chan.Length;i++)
		{
			// Channels with a zero weight are left untouched by this loop.
			if(m_Mor.f_ChanPercent[i]!=0)
			{
				mor.SetPercent(m_Mor.i_Chan[i],percent*m_Mor.f_ChanPercent[i]);
			}
		}
	}
}
