/*
 * A pickup prop that does nothing when touched in single-player mode. In multiplayer it reports
 * the pickup by index through the player's PlayerController3. AddBufferAndDestory spawns
 * "Pr_Elf_Smoke" at the given player and hands it owner, group and second announcement. It then
 * registers a buffer that lasts the elf's f_DestoryTime and holds the elf object.
 */
using UnityEngine;

public class Sprite_Smoke : cls_Prop
{
    public string s_Annoucement2 = "被蒙眼小精灵撞了！";
    public override void Single_Trigger(Collider other)
    {
    }
    public override void Mutiplay_Trigger(Collider other)
    {
        other.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
    }
    public void AddBufferAndDestory(PlayerController3 player)
    {
        CreateAnPropDestoryEffect();

        // The alert shows only on the machine whose local animal is this player, and only when the
        // playing UI exists.
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && LevelManager.GetThis().m_PlayingUIComponent)
        {
            LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
        }

        GameObject obj = AssetLoadManager.GetThis().InstantiateObject("Pr_Elf_Smoke", player.transform.position);
        if (obj)
        {
            obj.GetComponent<Elf_Smoke>().SetOwner(player.gameObject.transform);
            obj.GetComponent<Elf_Smoke>().SetGroup(i_Group);
            obj.GetComponent<cls_Elf>().SetAnnoucement2(s_Annoucement2);
            player.m_BufferManager.AddBuffer(
                i_Group,
                enum_CharaterBufferType.小精灵_蒙眼, obj.GetComponent<Elf_Smoke>().f_DestoryTime
                , 0,
                 0, obj);
        }
        else
        {
            Debug.Log("No Object Instatiate !! Please Check the AssetBundle !");
        }

        // The prop is removed even if the elf failed to spawn.
        Destroy(this.gameObject);
    }
}
