/*
 * A fall trigger for players. In the scene named SinglePlay, the player falls at once and an alert
 * shows. In any other scene only the local player's client reacts: it sends a death message and
 * then makes that player fall, so each client reports only its own player.
 */
using UnityEngine;

public class HoleController : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (Application.loadedLevelName == "SinglePlay")
            {
                other.GetComponent<SinglePlayerController>().LetPlayerFallDown();
                SingleModeManager.GetThis().UIController.GetComponent<DemoUIManager>().Show_PropAlert("糟糕！\n\n 掉进河里！");             
            }
            else
            {
                if (other.GetComponent<PlayerController3>().GetPlayerID() == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
                {
                    cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessagePlayerDead();
                    other.GetComponent<PlayerController3>().LetPlayerFallDown();
                }
            }
        }
        
    }
  
}
