/*
 * Gives the player who touches this prop a timed buffer, in both single-player and networked play.
 * In single-player, Single_Trigger does the whole pickup at once. In networked play,
 * Mutiplay_Trigger only sends the prop index, and AddBufferAndDestory applies the result for a
 * given PlayerController3. Both paths spawn the same effect object, parent it to the player and
 * scale it by f_Scale. They then pass it to the player's buffer manager with f_LastTime,
 * f_WeightMultiples and f_Scale, and destroy the prop.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class DiamondCoverController : cls_Prop {
    public float f_LastTime = 5.0f;
    public float f_WeightMultiples = 10.0f;
    public float f_Scale = 1.2f;

    public override void Single_Trigger(Collider other)
    {
        StarLevelManager.GetStarLevelManager().AddCount(enum_StarLevelEvents.星级事件_拾取道具总数, 1);
        this.CreateAnPropDestoryEffect();

        GameObject go_Buffer = AssetLoadManager.GetThis().InstantiateObject("Pr_Kingkong_01_S", Vector3.zero);

        go_Buffer.transform.parent = other.transform;
        go_Buffer.transform.localPosition = Vector3.zero;
        // The scale is multiplied after parenting, not set, so whatever local scale the
        // re-parenting left is grown by f_Scale (1.2 by default).
        go_Buffer.transform.localScale *= f_Scale;
        SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement);
        other.GetComponent<SinglePlayerController>().m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.金钟罩,f_LastTime,f_WeightMultiples,f_Scale,go_Buffer);
        Destroy(this.gameObject);
    }
    public override void Mutiplay_Trigger(Collider other)
    {
        other.gameObject.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
    }
    public void AddBufferAndDestory(PlayerController3 player)
    {
        CreateAnPropDestoryEffect();
        // Only the picking player's own client shows the alert and counts the pickup for star
        // levels, and only while the playing UI component exists. The buffer below is applied
        // whichever player it is.
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID()&&LevelManager.GetThis().m_PlayingUIComponent)
        {
         
            LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
            StarLevelManager.GetStarLevelManager().AddCount(enum_StarLevelEvents.星级事件_拾取道具总数, 1);
        }
        GameObject go_Buffer = AssetLoadManager.GetThis().InstantiateObject("Pr_Kingkong_01_S", Vector3.zero);

        go_Buffer.transform.parent = player.transform;
        go_Buffer.transform.localPosition = Vector3.zero;
        go_Buffer.transform.localScale *= f_Scale;
        player.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.金钟罩, f_LastTime, f_WeightMultiples, f_Scale, go_Buffer);
        Destroy(this.gameObject);
    }
}
