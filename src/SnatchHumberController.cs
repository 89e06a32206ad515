/*
 * Spawns a burger-snatching elf for a player who picks up this prop. Single play only shows the
 * alert and removes the prop. In networked play, AddBufferAndDestory shows the alert to the local
 * player and spawns the elf at the player passed in. It gives the elf that player as owner, plus
 * i_Group and the second announcement, and adds a 小精灵_偷汉堡 buffer lasting the elf's f_DestoryTime.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class SnatchHumberController : cls_Prop {

    public string s_Annoucement2 = "被抢汉堡小精灵撞了！";
    /// <summary>
    /// 单机触发效果
    /// </summary>
    public override void Single_Trigger(Collider other)
    {
        SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement);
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
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && LevelManager.GetThis().m_PlayingUIComponent)
        {
            LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
        }

        GameObject obj = AssetLoadManager.GetThis().InstantiateObject("Pr_SnatchEffect",player.transform.position);
        if (obj)
        {
            obj.GetComponent<SnatchElfController>().SetOwner(player.gameObject.transform);
            obj.GetComponent<SnatchElfController>().SetGroup(i_Group);
            obj.GetComponent<cls_Elf>().SetAnnoucement2(s_Annoucement2);
            // Reading f_DestoryTime from the spawned elf ties the buffer length to that prefab's
            // own setting.
            player.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.小精灵_偷汉堡, obj.GetComponent<SnatchElfController>().f_DestoryTime, 0, 0, obj);
        }
        else
        {
            Debug.Log("No Object Instatiate !! Please Check the AssetBundle !");
        }
        Destroy(gameObject);
    }
}
