/*
 * A networked elf that uses message id 15. HitPlayer sends a zero-direction hit message only from
 * the local player's elf, and not while it is returning. GetReadyToAttack sends the attack
 * message. HitTarget sets the returning state and spawns an effect that follows the player. It
 * then registers a buffer lasting f_SpeedUpTime seconds that carries the acceleration factor, and
 * counts the attack.
 */
using UnityEngine;


[RequireComponent (typeof (SphereCollider),typeof(Rigidbody ))]
public class Elf_SpeedUp : cls_Elf
{
    public float f_SpeedUpTime = 10;
    public float f_f_AccelerationFactor = 1.5F;
    public override void HitPlayer(Collider other)
    {
        if (m_ElfState != ElfState.AttackBack && is_myPlayer)
        {
            MSG_FairyHit msg = new MSG_FairyHit();
            msg.fid = cls_PlayerData.GetPlayerData().GetMyAnimal().animalId;
            msg.id = 15;
            msg.x = transform.position.x;
            msg.z = transform.position.z;
            msg.tid = other.GetComponent<PlayerController3>().GetPlayerID();
            msg.fx = 0;
            msg.fz = 0;
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageSpriteHit(msg);
        }
    }
    public override void GetReadyToAttack()
    {
        PlayerController3 pc = m_Target.GetComponent<PlayerController3>();
        MSG_FairyAttack msg = new MSG_FairyAttack();
        msg.tid = pc.GetPlayerID();
        msg.id = 15;
        msg.x = transform.position.x;
        msg.z = transform.position.z;

        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageSpriteAttack(msg);
    }
    public void HitTarget(MSG_FairyHit hit, PlayerController3 player)
    {
       
        m_ElfState = ElfState.AttackBack;
     GameObject go=   AssetLoadManager.GetThis().InstantiateObject("Pr_Wing_S", Vector3.zero);
     // The effect is not parented; its WingBufferEffect gets the player transform as its target
     // instead.
     go.GetComponent<WingBufferEffect>().target = player.transform;
     go.transform.localScale = player.transform.localScale;
     go.transform.position = player.transform.position;
        if (go)
        {
            // f_f_AccelerationFactor (1.5 by default) is the first numeric argument after the
            // duration.
            player.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.加速, f_SpeedUpTime,f_f_AccelerationFactor,0,go);
        }
        i_CurAttckTime++;
    }
}
