/*
 * Applies a timed 邪恶龙_恐惧 buffer to a player who touches this prop, in both single-player and
 * networked play, and then removes the prop. In single play, Single_Trigger spawns two effect
 * objects at the player, registers them with the player's buffer manager for f_LastTime seconds
 * and shows two UI messages. In networked play, Mutiplay_Trigger only sends a pickup message
 * carrying i_Index. AddBufferAndDestory builds the same effects for the player it is given. It
 * shows the messages only when that player is the local one and the networked UI object exists.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class EvilDragonsController : cls_Prop {

    /// <summary>
    /// Buffer duration in seconds passed to AddBuffer; 5 unless set otherwise in the inspector.
    /// </summary>
    public float f_LastTime=5;
    public string s_Annoucement2 = "你踩到了邪恶龙？";
    /// <summary>
    /// 单机触发效果
    /// </summary>
    public override void Single_Trigger(Collider other)
    {
        GameObject ice = AssetLoadManager.GetThis().InstantiateObject("Pr_EvilDragonFear", other.transform.position);
        GameObject ice2=null;
        // The second effect prefab depends on the player's equipment fields, checked in order:
        // ueqiyifu above zero wins, then ueqikuzi or ueqixieqian, otherwise the third prefab. For
        // example, a player with ueqiyifu 1 and ueqikuzi 1 gets the Judun prefab.
        OtherModeData mdata = other.gameObject.GetComponent<PlayerResource>().outputMe();
        if (mdata.ueqiyifu > 0)
        {
            ice2 = AssetLoadManager.GetThis().InstantiateObject("Pr_EvilDragonFear_Judun", other.transform.position);
        }
        else if (mdata.ueqikuzi > 0 || mdata.ueqixieqian > 0)
        {
            ice2 = AssetLoadManager.GetThis().InstantiateObject("Pr_EvilDragonFear_Isshoojiashang", other.transform.position);
        }
        else
        {
            ice2 = AssetLoadManager.GetThis().InstantiateObject("Pr_EvilDragonFear_Chuanyimichang", other.transform.position);
        }
        
        // Both effect objects copy the player's scale so they match a scaled character.
        ice.transform.localScale = other.transform.localScale;
        if (ice2 != null)
        {
            ice2.transform.localScale = other.transform.localScale;
        }
        // Both effect objects are handed to the buffer manager together with i_Group and the
        // duration; the two zeros are passed as they stand.
        other.GetComponent<SinglePlayerController>().m_BufferManager.AddBuffer(i_Group,enum_CharaterBufferType.邪恶龙_恐惧, f_LastTime,0, 0, ice,ice2);
        SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement);
        SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_Announcement(s_Annoucement2);
        // Destroying the prop right after applying the buffer keeps it from triggering a second
        // time.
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
            // Outside team mode the second announcement goes through Showm_Announcement2. In team
            // mode, a blue-team player's pickup goes through Showm_Announcement3 instead.
            if (LevelManager.m_NetGameMode != enum_NetGameMode.MODE_组队模式)
            {
                NetWorkPlayingUI.GetNetWorkPlayingUI().Showm_Announcement2(s_Annoucement2);
            }
            else
            {
                if (player.GetIsBlueTeam())
                {
                    NetWorkPlayingUI.GetNetWorkPlayingUI().Showm_Announcement3(s_Annoucement2);
                }
                else
                {
                    NetWorkPlayingUI.GetNetWorkPlayingUI().Showm_Announcement2(s_Annoucement2);
                }
            }
           
        }

        GameObject ice = AssetLoadManager.GetThis().InstantiateObject("Pr_EvilDragonFear", player.transform.position);
        GameObject ice2 = null;
        OtherModeData mdata=player.gameObject.GetComponent<PlayerResource>().outputMe();
        if (mdata.ueqiyifu > 0)
        {
            ice2=AssetLoadManager.GetThis().InstantiateObject("Pr_EvilDragonFear_Judun", player.transform.position);
        }
        else if (mdata.ueqikuzi > 0 || mdata.ueqixieqian > 0)
        {
            ice2=AssetLoadManager.GetThis().InstantiateObject("Pr_EvilDragonFear_Isshoojiashang", player.transform.position);
        }
        else
        {
            ice2=AssetLoadManager.GetThis().InstantiateObject("Pr_EvilDragonFear_Chuanyimichang", player.transform.position);
        }
    
        // Only the first effect object is checked. If its load failed, the buffer is skipped and a
        // log line is written, but the prop is still destroyed below.
        if (ice != null)
        {
            ice.transform.localScale = player.transform.localScale;
            if (ice2 != null)
            {
                ice2.transform.localScale = player.transform.localScale;
            }
            player.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.邪恶龙_恐惧, f_LastTime, 0, 0, ice, ice2);

   
        }
        else
        {
            Debug.Log("No Object Instatiate !! Please Check the AssetBundle !");
        }
        Destroy(gameObject);
    }
}
