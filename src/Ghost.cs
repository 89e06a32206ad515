/*
 * A pickup that works only in networked play; its single-player trigger only logs an error.
 * AddBufferAndDestory shows the alert on the picker's own client and attaches an effect loaded
 * from Resources for two seconds. It registers a buffer for f_LastTime seconds without an effect
 * object. With the default 15 seconds, the buffer outlasts the 2-second visual.
 */
using UnityEngine;


public class Ghost : cls_Prop
{
    public float f_LastTime = 15.0f;
    public override void Single_Trigger(Collider other)
    {
        Debug .LogError ("No this single part , if nessary info daldania");
    }
    public override void Mutiplay_Trigger(Collider other)
    {
        other.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
    }
    public void AddBufferAndDestory(PlayerController3 player)
    { CreateAnPropDestoryEffect();
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && LevelManager .GetThis().m_PlayingUIComponent  )
        {
            LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
        }
        GameObject go=Instantiate(Resources.Load("Prefabs/Effect/E_Ghost_Fly_01_S")) as GameObject;
        go.transform.parent  = player.transform;
        go.transform.localPosition = Vector3.zero;
        // The effect destroys itself after 2 seconds, independently of the buffer's duration.
        Destroy(go, 2);
        player.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.隐形, f_LastTime);
        Destroy(this.gameObject);
    }
}
