/*
 * Handles a red burger prop. In single play it gives the touching player food through
 * CreateFoods(1, 0), shows a destroy effect and an alert, and removes itself. In networked play,
 * whether a pickup request is sent depends on currentHumburg. AddBufferAndDestory announces the
 * holder, marks them in the UI, attaches a food effect to them and adds foodID to their foods.
 */
using UnityEngine;
/// <summary>
/// 红色汉堡控制器
/// </summary>
public class RedHambugryController : HambugryController
{
    /// <summary>
    /// //单机吃到的事件
    /// </summary>
    /// <param name="other"></param>
    public override void Single_Trigger(Collider other)
    {
        other.GetComponent<SinglePlayerController>().CreateFoods(1, 0);
        CreateAnPropDestoryEffect();
        SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement);
        Destroy(gameObject);
    }
    /// <summary>
    /// 联机触发事件
    /// </summary>
    /// <param name="other"></param>
    public override void Mutiplay_Trigger(Collider other)
    {
        // With Humburg_Normal any player may request the pickup. Humburg_Red is open only to
        // blue-team players in team mode, and Humburg_Blue only to non-blue ones. Outside team
        // mode those two states send nothing.
        switch (currentHumburg)
        { 
            case enum_HumburgMode.Humburg_Normal:
                other.gameObject.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
                break;
            case enum_HumburgMode.Humburg_Red:
                if (LevelManager.m_NetGameMode == enum_NetGameMode.MODE_组队模式 && other.GetComponent<PlayerController3>().GetIsBlueTeam())
                {
                    other.gameObject.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
                }
                break;
            case enum_HumburgMode.Humburg_Blue:
                if (LevelManager.m_NetGameMode == enum_NetGameMode.MODE_组队模式 && !other.GetComponent<PlayerController3>().GetIsBlueTeam())
                {
                    other.gameObject.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
                }
                break;
        }
    }

    public void AddBufferAndDestory(PlayerController3 player)
    {
        CreateAnPropDestoryEffect();
        NetWorkPlayingUI UI = GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI").GetComponent<NetWorkPlayingUI>();
        // Random.Range with int bounds excludes the upper bound, so 0 and 1 each come up about
        // half the time, choosing between the two messages.
        UI.Showm_Announcement3(Random.Range(0,2) == 0 ? "红色汉堡在" + player.GetPlayerNickName() + "手上，大家快抢啊" : "只有抢到红色汉堡才能拿到唯一的胜利");
        UI.ShowGetRedPlayer(player.GetPlayerID());
        GameObject obj  =AssetLoadManager.GetThis().InstantiateObject("Pr_Food_Add_01_S", transform.position);
        obj.transform.parent = player.transform;
        // Parenting the effect to the player and placing it half a unit ahead makes it move with
        // them.
        obj.transform.localPosition = Vector3.forward*.5f;
        player.CreateFoods(new int[]{foodID});
        Destroy(gameObject);
    }
}
