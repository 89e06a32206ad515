/*
 * Freezes a player who touches this prop by adding a 冰冻 buffer for f_LastTime seconds with an ice
 * effect object, and then removes the prop. Single_Trigger does this at once. In networked play,
 * Mutiplay_Trigger sends a pickup message with i_Index, and AddBufferAndDestory applies the freeze
 * to the player it is given, showing the alert only for the local player.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class IceController : cls_Prop {

    /// <summary>
    /// Freeze duration in seconds; 5 by default.
    /// </summary>
    public float f_LastTime=5;
    /// <summary>
    /// 单机触发效果
    /// </summary>
    public override void Single_Trigger(Collider other)
    {
        GameObject ice = AssetLoadManager.GetThis().InstantiateObject("Pr_IceEffect", other.transform.position);
        ice.transform.localScale = other.transform.localScale;
        other.GetComponent<SinglePlayerController>().m_BufferManager.AddBuffer(i_Group,enum_CharaterBufferType.冰冻, f_LastTime, 0, 0, ice);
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
        if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI"))
        {
            LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
        }
        GameObject ice = AssetLoadManager.GetThis().InstantiateObject("Pr_IceEffect", player.transform.position);
        ice.transform.localScale = player.transform.localScale;
        // If the effect failed to load, the buffer is skipped and a log line is written, yet the
        // prop is still destroyed.
        if (ice)
        {
            player.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.冰冻, f_LastTime, 0, 0, ice);
        }
        else
        {
            Debug.Log("No Object Instatiate !! Please Check the AssetBundle !");
        }
        Destroy(gameObject);
    }

}
