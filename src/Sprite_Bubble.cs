/// <summary>
/// Spawns a Pr_Elf_Bubble elf for a player in networked play, while the single-player trigger only
/// logs an error. Mutiplay_Trigger sends a pickup message with i_Index. AddBufferAndDestory gives
/// the elf the player as owner and i_Group, and adds a 小精灵_水弹 buffer for the elf's f_DestoryTime.
/// </summary>
public class Sprite_Bubble : cls_Prop {
    /// <summary>
    /// 单机触发效果
    /// </summary>
    public override void Single_Trigger(UnityEngine.Collider other)
    {
        UnityEngine.Debug.LogError("No this single part , info daldania ");
    }
    /// <summary>
    /// 联机触发事件
    /// </summary>
    /// <param name="other"></param>
    public override void Mutiplay_Trigger(UnityEngine.Collider other)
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

        // Types carry the UnityEngine prefix because this file has no using directive.
        UnityEngine.GameObject obj = AssetLoadManager.GetThis().InstantiateObject("Pr_Elf_Bubble", player.transform.position);
        if (obj)
        {
            obj.GetComponent<Elf_Bubble>().SetOwner(player.gameObject.transform);
            obj.GetComponent<Elf_Bubble>().SetGroup(i_Group);
            player.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.小精灵_水弹, obj.GetComponent<Elf_Bubble>().f_DestoryTime, 0, 0, obj);
        }
        else
        {
            UnityEngine.Debug.Log("No Object Instatiate !! Please Check the AssetBundle !");
        }

        // The prop is destroyed even when the elf prefab fails to load.
        UnityEngine.Object.Destroy(gameObject);
    }
}
