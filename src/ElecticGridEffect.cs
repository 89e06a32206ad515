/*
 * A trigger volume that ElecticGrid attaches to a player. When a different player enters it and
 * the carrier is the local player, it shows s_Annoucement2 and counts a pickup for star levels. It
 * also gives the entering player a buffer with a duration of 999.
 */
using UnityEngine;

public class ElecticGridEffect : cls_Prop
{
    private GameObject go_Owner;
    [HideInInspector]
    public string s_Annoucement2 = "你受到电网电击！";
    public void SetOwner(GameObject go)
    {
        go_Owner = go;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player"&&go_Owner!=other.gameObject &&go_Owner.GetComponent<PlayerController3>().GetPlayerID()==cls_PlayerData.GetPlayerData().GetMyAnimal().animalId )
        {
            LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement2);
            StarLevelManager.GetStarLevelManager().AddCount(enum_StarLevelEvents.星级事件_拾取道具总数, 1);
            other.GetComponent<NetworkPlayerBufferManager>().AddBuffer(i_Group, enum_CharaterBufferType.被雷击,999);
          
        }
    }
}
