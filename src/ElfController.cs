/*
 * A networked knock-back elf that uses message id 11. HitPlayer and GetReadyToAttack only send hit
 * and attack messages to the server. HitPlayer sends only for the local player's elf, and not
 * while the elf is returning. HitTarget applies a received hit by pushing the player along the
 * sent direction.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider), typeof(Rigidbody))]
public class ElfController : cls_Elf
{
  public override void HitPlayer(Collider other)
    {
        if (m_ElfState != ElfState.AttackBack && is_myPlayer)
        {
            // Only x and z of the normalised elf-to-target direction are sent. For example, a
            // target due east gives fx 1 and fz 0, which HitTarget scales by f_FlySpeed.
            Vector3 dir = (m_Target.position - transform.position).normalized;
            MSG_FairyHit msg = new MSG_FairyHit();
            msg.fid = cls_PlayerData .GetPlayerData ().GetMyAnimal().animalId;
            msg.id = 11;
            msg.x = transform.position.x;
            msg.z = transform.position.z;
            msg.tid = other.GetComponent<PlayerController3>().GetPlayerID();
            msg.fx = dir.x;
            msg.fz = dir.z;
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageSpriteHit(msg);
        }
    }
    public  override void GetReadyToAttack()
    {
        PlayerController3 pc =m_Target.GetComponent <PlayerController3>();
        MSG_FairyAttack msg = new MSG_FairyAttack();
        msg.tid = pc.GetPlayerID();
        msg.id = 11;
        msg.x = transform.position.x;
        msg.z = transform.position.z;

        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageSpriteAttack(msg);
    }
    public void HitTarget(MSG_FairyHit hit,PlayerController3 player )
    {
       
        // The elf enters its returning state first, so HitPlayer sends nothing more until that
        // state changes.
        m_ElfState = ElfState.AttackBack;
        if (player)
        {
        
            audio.Play();
            player.AddForce(new Vector3(hit.fx, 0, hit.fz) * f_FlySpeed, f_Weight);
            i_CurAttckTime++;
        }
    }
}
