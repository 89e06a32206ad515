/*
 * An electric-grid pickup that attaches an effect object to a player and registers a timed buffer
 * whose two extra numeric arguments are zero. In single-player the trigger does this at once. In
 * networked play the trigger only sends the prop index, and AddBufferAndDestory later does the
 * attachment for the given player. The spawned effect carries an ElecticGridEffect whose owner is
 * set to the picking player, and which handles contact with other players.
 */
using UnityEngine;

public class ElecticGrid : cls_Prop {
    private GameObject go_Owner;
    public float f_LastTime = 10.0f;
    public string s_Annoucement2 = "你受到电网电击！";

    private void SetOwner(GameObject go)
    {
        go_Owner = go;
    }
    public override void Single_Trigger(Collider other)
    {
        this.CreateAnPropDestoryEffect();
        SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement );
        GameObject go_effect = AssetLoadManager.GetThis().InstantiateObject("Pr_Electic_Grid_Effect_02", Vector3.zero);

        // The effect goes on the player returned by SingleModeManager, not on the collider passed
        // in as other.
        SinglePlayerController sp = SingleModeManager.GetThis().GetPlayer().GetComponent<SinglePlayerController>();
        go_effect.transform.parent = sp.transform;
        go_effect.transform.localScale = (sp.transform).localScale;
        go_effect.transform.localPosition = Vector3.zero;
        go_effect.transform.localRotation = Quaternion.identity;

        // Setting the owner lets the effect skip the player who carries it when someone enters its
        // trigger.
        go_effect.GetComponent<ElecticGridEffect>().SetOwner (sp.gameObject);
      sp.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.电网, f_LastTime, 0, 0, go_effect);
    
    }
    public override void Mutiplay_Trigger(Collider other)
    {
        other.gameObject.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
    }
    public void AddBufferAndDestory(PlayerController3 player)
    {
        CreateAnPropDestoryEffect();
        // The alert shows only on the picking player's own client, and only while the networked
        // playing UI object can be found by that path.
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI"))
        {             
            LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
        }  
        GameObject go_effect = AssetLoadManager.GetThis().InstantiateObject("Pr_Electic_Grid_Effect_02", Vector3.zero);
        go_effect.transform.parent = player.transform;
        go_effect.transform.localScale = (player.transform).localScale;
        go_effect.transform.localPosition = Vector3.zero;
        go_effect.transform.localRotation = Quaternion.identity;
        go_effect.GetComponent<ElecticGridEffect>().SetOwner(player.gameObject);
        // The configured second announcement is passed on, so the effect shows this text on the
        // owner's client when another player enters it.
        go_effect.GetComponent<ElecticGridEffect>().s_Annoucement2 = s_Annoucement2;
     player.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.电网, f_LastTime, 0, 0, go_effect);
        Destroy(this.gameObject );
    }
}
