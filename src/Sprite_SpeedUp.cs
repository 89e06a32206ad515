/*
 * A pickup prop that attaches a speed-up elf to whoever collects it. In single-player mode it
 * spawns "Pr_Elf_Speed" at the player, sets only its owner, shows the alert and destroys the prop,
 * with no buffer registered. In multiplayer the touch is reported by index. AddBufferAndDestory
 * then spawns "Pr_Elf_SpeedUp", sets owner, group and second announcement, and registers a buffer
 * that lasts the elf's f_DestoryTime.
 */
using UnityEngine;

public class Sprite_SpeedUp : cls_Prop
{
    public string s_Annoucement2 = "被加速小精灵撞了！";

    public override void Single_Trigger(Collider other)
    {
        GameObject obj = AssetLoadManager.GetThis().InstantiateObject("Pr_Elf_Speed", other.transform.position);
        if (obj)
        {
            obj.GetComponent<Elf_SpeedUp>().SetOwner(other.gameObject.transform);
            SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement);
        }
        else
        {
            Debug.Log("No Object Instatiate !! Please Check the AssetBundle !");
        }

        // The prop is destroyed whether or not the elf was created.
        Destroy(gameObject);
    }

    public override void Mutiplay_Trigger(Collider other)
    {
        other.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
    }

    public void AddBufferAndDestory(PlayerController3 player)
    {
        CreateAnPropDestoryEffect();

        // Only the local player's own pickup shows the alert, and only when the playing UI is
        // present.
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && LevelManager.GetThis().m_PlayingUIComponent)
        {
            LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
        }

        GameObject obj = AssetLoadManager.GetThis().InstantiateObject("Pr_Elf_SpeedUp", player.transform.position);
        if (obj)
        {
            obj.GetComponent<Elf_SpeedUp>().SetOwner(player.gameObject.transform);
            obj.GetComponent<Elf_SpeedUp>().SetGroup(i_Group); 
            obj.GetComponent<Elf_SpeedUp>().SetAnnoucement2(s_Annoucement2);
            player.m_BufferManager.AddBuffer(
                i_Group,
                enum_CharaterBufferType.小精灵_加速, obj.GetComponent<Elf_SpeedUp>().f_DestoryTime
                , 0,
                 0, obj);
        }
        else
        {
            Debug.Log("No Object Instatiate !! Please Check the AssetBundle !");
        }
        // The prop is removed even when instantiation failed.
        Destroy(this.gameObject);
    }
}
