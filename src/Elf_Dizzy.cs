/*
 * A networked elf that uses message id 16. On the local player's elf, and when the elf is not
 * returning, HitPlayer sends a hit message with a zero push direction. GetReadyToAttack sends an
 * attack message naming the target. HitTarget sets the returning state and parents an effect
 * object to the hit player. It then registers a buffer lasting f_DissyTime seconds and counts the
 * attack.
 */
using UnityEngine;

[RequireComponent (typeof (SphereCollider),typeof(Rigidbody ))]
public class Elf_Dizzy : cls_Elf
{
   public float f_DissyTime=10;
    public override void HitPlayer(Collider other)
    {
        if (m_ElfState != ElfState.AttackBack&&is_myPlayer)
        {
            MSG_FairyHit msg = new MSG_FairyHit();
            msg.fid = cls_PlayerData .GetPlayerData ().GetMyAnimal().animalId;
            msg.id = 16;
            msg.x = transform.position.x;
            msg.z = transform.position.z;
            msg.tid = other.GetComponent<PlayerController3>().GetPlayerID();
            // The direction is zero because this HitTarget never reads fx or fz; only the target
            // id matters.
            msg.fx =0;
            msg.fz = 0;
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageSpriteHit(msg);
        }
    }
    public override void GetReadyToAttack()
    {
        PlayerController3 pc = m_Target.GetComponent<PlayerController3>();
        MSG_FairyAttack msg = new MSG_FairyAttack();
        msg.tid = pc.GetPlayerID();
        msg.id =16;
        msg.x = transform.position.x;
        msg.z = transform.position.z;

        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageSpriteAttack(msg);
    }
    public void HitTarget(MSG_FairyHit hit, PlayerController3 player)
    {
        
        m_ElfState = ElfState.AttackBack;
      GameObject go=  AssetLoadManager.GetThis().InstantiateObject("Pr_Slide_Yanwu_01_S", Vector3.zero);
        go.transform.parent = player.transform;
        go.transform.localScale = (player.transform).localScale;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = player.transform.localScale;
        if (go)
        {
            // The effect object goes to the buffer manager with the duration, and both numeric
            // arguments after the duration are zero.
            player.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.眩晕, f_DissyTime,0,0,go);
        }
        // i_CurAttckTime is inherited rather than declared here, and each applied hit adds one.
        i_CurAttckTime++;
    }
}
