/*
 * Orbits this camera around m_Target to face one of its child player-select slots, and keeps those
 * slots' equipment and level-lock labels in step with the player's data. Start wraps each child of
 * m_Target in the m_hallPlayerSelect array, indexed by child order, then snaps the camera to the
 * slot given by cls_PlayerData.currentChoicePlayer. BeginTween sets a start and an end point, and
 * Update moves the camera between them each frame until it arrives. The equipment methods index
 * the same array, so they rely on Start having run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class RotationCameraTest : MonoBehaviour
{
    private Vector3 lastFrameMousePosition;
    private Vector3 lastFrameMousePositionY;
    public Transform m_Target;
    /// <summary>
    /// True while Update is moving the camera; BeginTween ignores new requests until it clears.
    /// </summary>
    private bool b_Tween;
    /// <summary>
    /// Seconds since the tween began, used directly as the Lerp fraction.
    /// </summary>
    private float f_TweeningTime;
    private Vector3 vec_StartPosition;
    private Vector3 vec_TargetPosition;
    private HallPlayerSelect[]  m_hallPlayerSelect;
  
    //=============================================================
    public void UpdatePlayerSelectEquip(MSG_MyEquipment equip)
    {
        print(JsonFx.Json.JsonWriter.Serialize(equip));
        // planId selects the slot, so it must lie within the number of children of m_Target.
        m_hallPlayerSelect[equip.planId].UpdateMyEquip(equip);
    }

	public void UpdateAllEquip()
	{
		// Slot i gets entry i of the animal's equipment list when that entry exists; missing
		// player data leaves the slots unchanged.
		for(int i=0;i<m_Target.childCount;i++)
		{
			List<MSG_MyEquipment> equiplist=null;
			if(cls_PlayerData.GetPlayerData() != null)
				if(cls_PlayerData.GetPlayerData().GetMyAnimal() !=null)
				{
					equiplist =cls_PlayerData.GetPlayerData().GetMyAnimal().elist;
					if(equiplist!=null && equiplist.Count>i)
					{
						m_hallPlayerSelect[i].UpdateMyEquip(equiplist[i]);
					}
				}
		}
	}
	
    private void Start()
    {
        if (!m_Target)
        {
            Debug.Log("Bug Alert , No target .  Info jdoe !");
        }

		List<MSG_MyEquipment> equiplist=null;

		if(cls_PlayerData.GetPlayerData() != null)
			if(cls_PlayerData.GetPlayerData().GetMyAnimal() !=null)
			{
				equiplist =cls_PlayerData.GetPlayerData().GetMyAnimal().elist;
			}
		
		m_hallPlayerSelect = new HallPlayerSelect[m_Target.childCount];
		
		for (int i = 0; i < m_Target.childCount; i++)
		{
			m_hallPlayerSelect[i] = m_Target.transform.GetChild(i).GetComponent<HallPlayerSelect>();
			// Slot order follows child order, which the index-based methods depend on.
			m_hallPlayerSelect[i].name = i + "player";
			m_hallPlayerSelect[i].SetMyPlayerID(i);
			
			
			// Slots above the player's grade show their unlock level and a set name; index 0 has
			// no case below, so it gets an empty set name.
			if(cls_PlayerData.GetPlayerData() != null && cls_PlayerData.GetPlayerData().GetMyAnimal() != null
				&& cls_PlayerData.GetPlayerData().GetMyAnimal().grade < m_hallPlayerSelect[i].GetMinLevel()[i])
			{
				m_hallPlayerSelect[i].transform.Find("name/LabelName").GetComponent<UILabel>().text = m_hallPlayerSelect[i].GetMinLevel()[i]+"级解锁";
				string str = string.Empty;
				switch(i)
				{
				case 1:
					str = "食神套装";
					break;
				case 2:
					str = "水管工套装";
					break;
				case 3:
					str = "超人套装";
					break;
				}
				m_hallPlayerSelect[i].transform.Find("name/PropName").GetComponent<UILabel>().text = str;
			}
			if(equiplist!=null && equiplist.Count>i)
			{
				m_hallPlayerSelect[i].UpdateMyEquip(equiplist[i]);
			}
			m_hallPlayerSelect[i].AddEffectAtFirst();
		}
		
        transform.LookAt(m_Target);
        // Runs after the array is filled because it looks up the current choice in it.
        ResetPostion(m_hallPlayerSelect[cls_PlayerData.currentChoicePlayer].gameObject);
    }

    private void Update()
    {
        if (b_Tween)
        {
            
            f_TweeningTime += Time.deltaTime;
            // Lerp clamps the fraction at 1, so after about one second the position equals the
            // target exactly and the check below ends the tween.
            transform.position = Vector3.Lerp(vec_StartPosition, vec_TargetPosition, f_TweeningTime);
            transform.LookAt(m_Target);
            if (transform.position == vec_TargetPosition)
            {
                b_Tween = false;
                f_TweeningTime = 0.0f;
            }
            
        }
    }

    private void ResetPostion(GameObject choiceGO)
    {
        // Keeps the camera's height and horizontal distance from m_Target but moves it along the
        // slot's local direction; e.g. camera at (0,5,-10), target at the origin and slot at
        // (3,0,4) give distance 10, direction (0.6,0,0.8) and new position (6,5,8).
        Vector3 choiceNormalize = choiceGO.transform.localPosition.normalized;
        Vector3 diffVector = transform.position - m_Target.position;
        Vector3 targetXZ = new Vector3(diffVector.x, 0, diffVector.z);
        float distance = targetXZ.magnitude;
        // Setting the start and target points too leaves the camera at rest rather than tweening.
        transform.position = vec_StartPosition = vec_TargetPosition = choiceNormalize * distance + new Vector3(m_Target.position.x, transform.position.y, m_Target.position.z);
        transform.LookAt(m_Target);
    }

    public bool GetIsTween()
    {
        return b_Tween;
    }

    public void BeginTween(GameObject target)
    {
        if (b_Tween == false)
        {
            // Same placement as ResetPostion, but stored as the tween's end point instead of
            // applied at once.
            Vector3 targetVectorNormalize = target.transform.localPosition.normalized;
            Vector3 diffVector = transform.position - m_Target.position;
            Vector3 targetXZ = new Vector3(diffVector.x, 0, diffVector.z);
            float distance = targetXZ.magnitude;
            vec_TargetPosition = targetVectorNormalize * distance + new Vector3(m_Target.position.x, transform.position.y, m_Target.position.z);

            vec_StartPosition = transform.position;
            // If the end point equals the current position, no tween starts.
            if (vec_StartPosition != vec_TargetPosition)
                b_Tween = true;
        }
    }
}
