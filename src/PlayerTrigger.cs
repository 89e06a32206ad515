/*
 * Handles crashes between this player and other Player-tagged colliders, and Start removes the
 * trigger from any player that is not the local one. When either body moves faster than
 * f_CrashSpeedMin, the handler does several things in turn. It shakes the camera and drops foods
 * according to the other player's speed, sending each drop over the network before applying it
 * locally. It then raises two star-level counters, shows an announcement naming the other player
 * and plays the crash sound. Finally it sends achievement messages at fixed crash counts.
 */
using UnityEngine;

public class PlayerTrigger : MonoBehaviour {
    public AudioSource as_PlayerCrash;

    public PlayerController3 player;

    public float f_CrashSpeedMin = 1f;

    private int i_PlayerCrashTimes = 0;

    void Start()
    {
        // Compares this player's ID with the local animal's ID; on a mismatch the trigger is
        // destroyed at start, so only the local player's trigger goes on to react to crashes.
        if (player.GetPlayerID() != cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (player.GetPlayerID() != cls_PlayerData.GetPlayerData().GetMyAnimal().animalId) //如果不是本机玩家所控制的  就销毁触发器
            {
                Destroy(gameObject);
            }

            // A crash counts when either the parent's body or the other player moves faster than
            // f_CrashSpeedMin (1 by default). The parent test is skipped when the parent has no
            // rigidbody.
            if ((transform.parent.rigidbody && transform.parent.rigidbody.velocity.magnitude > f_CrashSpeedMin) ||
                 other.rigidbody.velocity.magnitude > f_CrashSpeedMin)
            {
                
                #region MyRegion
                // Shake strength steps with the other player's speed: above 4 gives 0.1, above 3
                // gives 0.05, above 2 gives 0.025, and 2 or less gives no shake.
                if (other.rigidbody.velocity.magnitude > 4f)
                {
                    CameraShake.BeginShake(0.1f);
                }
                else if (other.rigidbody.velocity.magnitude > 3f)
                {
                    CameraShake.BeginShake(0.05f);
                }
                else if (other.rigidbody.velocity.magnitude > 2f)
                {
                    CameraShake.BeginShake(0.025f);
                } 
                #endregion
                // Food dropping applies only below mass 200. Each nested step drops the foods
                // above a cap (Count minus the cap), using caps 9, 7, 5 and 3 for speeds above 2,
                // 2.4, 3 and 4, with the tightest cap checked first. Example: speed 3.5 with 12
                // foods drops 12 - 5 = 7 at the speed-3 step.
                if (player.rigidbody.mass < 200f)
                {
                    if (other.rigidbody.velocity.magnitude > 2f)
                    {
                        if (other.rigidbody.velocity.magnitude > 2.4f)
                        {
                            if (other.rigidbody.velocity.magnitude > 3f)
                            {
                                if (other.rigidbody.velocity.magnitude > 4f)
                                {
                                    if (player.m_FoodsList.Count > 3)
                                    {
                                        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageDroppingFood(player.m_FoodsList.Count - 3);
                                        player.DropFoods(player.m_FoodsList.Count - 3);
                                    }
                                }
                                if (player.m_FoodsList.Count > 5)
                                {
                                    cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageDroppingFood(player.m_FoodsList.Count - 5);
                                    player.DropFoods(player.m_FoodsList.Count - 5);
                                }
                            }
                            if (player.m_FoodsList.Count > 7)
                            {
                                cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageDroppingFood(player.m_FoodsList.Count - 7);
                                player.DropFoods(player.m_FoodsList.Count - 7);
                            }
                        }
                        if (player.m_FoodsList.Count > 9)
                        {
                            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageDroppingFood(player.m_FoodsList.Count - 9);
                            player.DropFoods(player.m_FoodsList.Count - 9);
                        }
                    }
                }

                // Both star-level counters rise by one for each crash that passes the speed test.
                StarLevelManager.GetStarLevelManager().AddCount(enum_StarLevelEvents.星级事件_发生碰撞总数, 1);
                StarLevelManager.GetStarLevelManager().AddCount(enum_StarLevelEvents.星级事件_连续撞击次数, 1);
                GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI").GetComponent<NetWorkPlayingUI>().Showm_Announcement2("你和"+ other.GetComponent<PlayerController3>().GetPlayerNickName() + "相撞了");

                audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
                as_PlayerCrash.Play();

                // The count belongs to this component instance, and an achievement message goes
                // out only on the frames it equals exactly 10, 50 or 100.
                i_PlayerCrashTimes++;
                if(i_PlayerCrashTimes == 10)
                {
                    cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageAchievementComplete(5103);
                }
                else if(i_PlayerCrashTimes == 50)
                {
                    cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageAchievementComplete(5104);
                }
                else if(i_PlayerCrashTimes == 100)
                {
                    cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageAchievementComplete(5105);
                }
            }
        }
    }
}
