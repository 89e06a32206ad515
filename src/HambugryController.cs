/*
 * A burger food prop. In single-player the game logic decides whether this food can be taken. If
 * it can, the player gets one food of foodID, an alert shows and two star-level counters rise. In
 * networked play a normal burger reports the pickup for anyone. A red burger reports it only in
 * team mode for blue-team players, and a blue burger only in team mode for the others; otherwise
 * the player sees a prompt. AddBufferAndDestory then adds the food to the given player.
 */
using UnityEngine;
[RequireComponent (typeof(SphereCollider))]
public class HambugryController : cls_Prop {
    public enum_HumburgMode currentHumburg;

    public int  foodID=134;
   
    public override void Single_Trigger(Collider other)
    {
        Debug .Log (foodID );
        // Returning early leaves the prop in place, so it can be touched again.
        if (!SingleModeManager.GetThis().GetGameLoginc().IfCanGetThisProp(foodID, gameObject))
        {
           
               return;
        }
        CreateAnPropDestoryEffect();
	    other.GetComponent<SinglePlayerController>().CreateFoods(1, foodID);	

	    SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert(s_Annoucement );
	    StarLevelManager.GetStarLevelManager().AddCount(enum_StarLevelEvents.星级事件_连续吃汉堡, 1);
	    StarLevelManager.GetStarLevelManager().AddCount(enum_StarLevelEvents.星级事件_叠加汉堡个数, 1);
        Destroy(this.gameObject);
    }
    public override void Mutiplay_Trigger(Collider other)
    {
        // The destroy effect plays on every networked touch, including when the switch below sends
        // nothing.
        CreateAnPropDestoryEffect();
        switch (currentHumburg)
        {
            case enum_HumburgMode.Humburg_Normal:
                other.gameObject.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
                break;
            case enum_HumburgMode.Humburg_Red:
                // Outside team mode a coloured burger is ignored: nothing is sent and no prompt
                // shows.
                if (LevelManager.m_NetGameMode == enum_NetGameMode.MODE_组队模式)
                {
                    if (other.GetComponent<PlayerController3>().GetIsBlueTeam())
                    {
                        other.gameObject.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
                    }
                    else
                    {
                        NetWorkPlayingUI.GetNetWorkPlayingUI().Show_PropAlert("去偷取蓝色汉堡！");
                    }
                }
                break;
            case enum_HumburgMode.Humburg_Blue:
                if (LevelManager.m_NetGameMode == enum_NetGameMode.MODE_组队模式)
                {
                    if (!other.GetComponent<PlayerController3>().GetIsBlueTeam())
                    {
                        other.gameObject.GetComponent<PlayerController3>().SendGetPropMessage(i_Index);
                    }
                    else
                    {
                        NetWorkPlayingUI.GetNetWorkPlayingUI().Show_PropAlert ("去偷取红色汉堡！");
                    }
                }
                break;
        }
        
    }
    public void AddBufferAndDestory(PlayerController3 player)
    {
         if (cls_PlayerData.GetPlayerData().GetMyAnimal().animalId == player.GetPlayerID() && GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI"))
        {
           
            // In score mode the food's score is shown. In food-grab mode, s_Annoucement is
            // replaced before the alert, and the object is destroyed right after.
            if (GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_积分模式)
            {
                LevelManager.GetThis().m_PlayingUIComponent.ShowGetScore(LevelManager.GetFoodScore(foodID));
            }
            else if (GlobalController.GetThis().m_GameMode == enum_GameMode.Multi_抢食物)
            {
                s_Annoucement = "累加更多的汉堡保护红色汉堡";

            }
            LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement);
            StarLevelManager.GetStarLevelManager().AddCount(enum_StarLevelEvents.星级事件_连续吃汉堡, 1);
            StarLevelManager.GetStarLevelManager().AddCount(enum_StarLevelEvents.星级事件_叠加汉堡个数, 1);
         }
         // The food is added for whichever player took it, local or not.
         player.CreateFoods(new int[] { foodID });
         
         Destroy(this.gameObject);
    }
}
