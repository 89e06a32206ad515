/*
 * Spawns a Pr_Elf elf owned by the player who touches this prop, then removes the prop; if the
 * load fails, a log line is written instead. Single play sets only the owner and shows the alert.
 * Networked play, through AddBufferAndDestory, also sets i_Group and the second announcement and
 * adds a 小精灵_撞击 buffer for the elf's f_DestoryTime. There the alert shows only for the local
 * player, and only when the playing UI component exists.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class SpriteController : cls_Prop {
    public string s_Annoucement2 = "被撞击小精灵撞了！";
    /// <summary>
    /// 单机触发效果
    /// </summary>
    public override void Single_Trigger(Collider other)
    {
        GameObject o1 = AssetLoadManager.GetThis().InstantiateObject("Pr_Elf", other.transform.position);
        if (o1)
        {
            o1.GetComponent<ElfController>().SetOwner(other.gameObject.transform);
            SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement);
        }
        else
        {
            Debug.Log("No Object Instatiate !! Please Check the AssetBundle !");
        }

        Destroy(gameObject);
    }
    /// <summary>
    /// 联机触发事件
    /// </summary>
    /// <param name="other"></param>
    public override void Mutiplay_Trigger(Collider other)
    {
        other.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
    }

    public void AddBufferAndDestory(PlayerController3 player)
    {
        // The destroy effect is created before any check, so it appears even when the elf fails to
        // load.
        CreateAnPropDestoryEffect();
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && LevelManager.GetThis().m_PlayingUIComponent)
        {
            LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
        }

        GameObject obj = AssetLoadManager.GetThis().InstantiateObject("Pr_Elf",player.transform.position);
        if (obj)
        {
            obj.GetComponent<ElfController>().SetOwner(player.gameObject.transform);
            obj.GetComponent<ElfController>().SetGroup(i_Group);
            obj.GetComponent<cls_Elf>().SetAnnoucement2(s_Annoucement2);
            player.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.小精灵_撞击, obj.GetComponent<ElfController>().f_DestoryTime, 0, 0, obj);
        }
        else
        {
            Debug.Log("No Object Instatiate !! Please Check the AssetBundle !");
        }
        Destroy(gameObject);
    }
}
