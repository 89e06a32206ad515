/*
 * A networked elf that uses message id 13. HitPlayer sends a zero-direction hit message only from
 * the local player's elf, and not while it is returning. GetReadyToAttack sends the attack
 * message. HitTarget sets the returning state, spawns an effect and registers a buffer lasting
 * f_FrozenTime seconds, then counts the attack.
 */
using UnityEngine;


[RequireComponent (typeof (SphereCollider),typeof(Rigidbody ))]
public class Elf_Frozen : cls_Elf
{
    public float f_FrozenTime = 10;
    public override void HitPlayer(Collider other)
    {
        if (m_ElfState != ElfState.AttackBack && is_myPlayer)
        {
            MSG_FairyHit msg = new MSG_FairyHit();
            msg.fid = cls_PlayerData.GetPlayerData().GetMyAnimal().animalId;
            msg.id = 13;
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
        msg.id = 13;
        msg.x = transform.position.x;
        msg.z = transform.position.z;

        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageSpriteAttack(msg);
    }
    public void HitTarget(MSG_FairyHit hit, PlayerController3 player)
    {
        
        m_ElfState = ElfState.AttackBack;
        // Unlike the dizzy elf, this effect is spawned at the player's world position without a
        // parent, so it stays where the hit happened.
        GameObject go = AssetLoadManager.GetThis().InstantiateObject("Pr_IceEffect", player.transform.position);
        go.transform.localScale = player.transform.localScale;
        if (go)
        {
            player.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.冰冻, f_FrozenTime, 0, 0, go);
        }
        i_CurAttckTime++;
    }
}
