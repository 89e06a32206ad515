/*
 * A goal trigger. When a ball enters and its last kicker is the local player, it locks that ball
 * against further goal reports. It then sends the ball index with 1 for the blue goal and 0
 * otherwise.
 */
using UnityEngine;

public class FootballGoalController : MonoBehaviour
{
    public bool b_BlueTeam=false;

   
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Football_Ball"  )
        {
          
            if (other.GetComponent<FootballController>().GetFinallKickerId() == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId && !other.GetComponent<FootballController>().b_LockToGoal)
            {
                other.GetComponent<FootballController>().b_LockToGoal = true;
                cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageFootballGoal(other.GetComponent<FootballController>().i_Index, b_BlueTeam ? 1 : 0);
            }
        }
    }
}
