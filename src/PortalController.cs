/*
 * Teleports a player who enters it to another object tagged Pr_Portal, two units in front of that
 * exit. Both paths first play audio_trans at the current sound volume. In single play it moves the
 * player, turns their model to the exit's forward, clears their velocity and notifies
 * GameLogic_SendFoodDirectly if that component exists. In networked play it only sends a travel
 * message, and only for the local player when they are not already in transfer.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class PortalController : cls_Prop
{
    public AudioClip audio_trans = null;
    /// <summary>
    /// 单机触发效果
    /// </summary>
    public override void Single_Trigger(Collider other)
    {
        audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
        audio.PlayOneShot(audio_trans);
        GameObject[] portal = GameObject.FindGameObjectsWithTag("Pr_Portal");
        if (portal.Length > 0)
        {
            for (int i = 0; i < portal.Length; i++)
            {
                // Skipping this object keeps the player from exiting where they entered. Every
                // other tagged portal is applied in turn, so with three or more the last one found
                // decides.
                if (portal[i] != gameObject)
                {
                    other.transform.position = portal[i].transform.position + portal[i].transform.forward * 2;
                    other.GetComponent<SinglePlayerController>().m_PlayerModel.transform.forward = portal[i].transform.forward;
                    // Clearing velocity keeps the player from carrying entry momentum out of the
                    // exit.
                    other.rigidbody.velocity=Vector3.zero;
                    if (SingleModeManager.GetThis().GetComponent<GameLogic_SendFoodDirectly>())
                    {
                        SingleModeManager.GetThis().GetComponent<GameLogic_SendFoodDirectly>().PlayerWalkOutPortal();
                    }
                }
            }
        }
    }
    /// <summary>
    /// 联机触发事件
    /// </summary>
    /// <param name="other"></param>
    public override void Mutiplay_Trigger(Collider other)
    {
        audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
        audio.PlayOneShot(audio_trans);
        GameObject[] portal = GameObject.FindGameObjectsWithTag("Pr_Portal");
        if (portal.Length > 0)
        {
            for (int i = 0; i < portal.Length; i++)
            {
                if (portal[i] != gameObject)
                {
                    PlayerController3 user = other.GetComponent<PlayerController3>();
                    if (!user.GetIsInTransfer())
                    {
                        if (user.GetPlayerID() == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId)
                        {
                            // The target point here is two units along the player's speed
                            // direction from the exit, not along the portal's forward.
                            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageTravers(portal[i].transform.position + other.GetComponent<PlayerController3>().GetPlayerSpeed().normalized * 2);
                        }
                    }
                }
            }
        }
    }
}
