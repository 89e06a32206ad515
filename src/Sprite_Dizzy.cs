/*
 * Single play spawns a plain Pr_Elf at the touching player, sets that player as owner and shows
 * the alert. Networked play, through AddBufferAndDestory, spawns Pr_Elf_Dizzy and sets owner,
 * i_Group and the second announcement. It then adds a 小精灵_眩晕 buffer for the elf's f_DestoryTime.
 * Either way the prop is destroyed, including when loading fails.
 */
using UnityEngine;

public class Sprite_Dizzy : cls_Prop {

    /// <summary>
    /// Text handed to the elf through SetAnnoucement2, only in networked play.
    /// </summary>
    public string s_Annoucement2 = "被眩晕小精灵撞了！";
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
        CreateAnPropDestoryEffect();
        // Only the local player sees the alert, and only if the playing UI component is set.
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && LevelManager.GetThis().m_PlayingUIComponent)
        {
            LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
        }

        GameObject obj = AssetLoadManager.GetThis().InstantiateObject("Pr_Elf_Dizzy", player.transform.position);
        if (obj)
        {
            obj.GetComponent<Elf_Dizzy>().SetOwner(player.gameObject.transform);
            obj.GetComponent<Elf_Dizzy>().SetGroup(i_Group);
            obj.GetComponent<cls_Elf>().SetAnnoucement2(s_Annoucement2);
            // The buffer length comes from the spawned elf's f_DestoryTime, not from a field on
            // this prop.
            player.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.小精灵_眩晕, obj.GetComponent<Elf_Dizzy>().f_DestoryTime, 0, 0, obj);
        }
        else
        {
            Debug.Log("No Object Instatiate !! Please Check the AssetBundle !");
        }
        Destroy(gameObject);
    }
}
