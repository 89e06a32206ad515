/*
 * A networked elf that uses message id 14. HitPlayer sends a zero-direction hit message only from
 * the local player's elf, and not while it is returning. GetReadyToAttack sends the attack
 * message. HitTarget sets the returning state and drops an effect beneath the hit player. It then
 * registers a buffer lasting f_SmokingTime seconds and counts the attack.
 */
using UnityEngine;


[RequireComponent (typeof (SphereCollider),typeof(Rigidbody ))]
public class Elf_Smoke : cls_Elf
{
    public float f_SmokingTime =3;
    public override void HitPlayer(Collider other)
    {
        if (m_ElfState != ElfState.AttackBack&&is_myPlayer )
        {
            MSG_FairyHit msg = new MSG_FairyHit();
            msg.fid = cls_PlayerData .GetPlayerData ().GetMyAnimal().animalId;
            msg.id = 14;
            msg.x = transform.position.x;
            msg.z = transform.position.z;
            msg.tid = other.GetComponent<PlayerController3>().GetPlayerID();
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
        msg.id =14;
        msg.x = transform.position.x;
        msg.z = transform.position.z;

        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageSpriteAttack(msg);
    }
    public void HitTarget(MSG_FairyHit hit, PlayerController3 player)
    {
       
        m_ElfState = ElfState.AttackBack;
     GameObject go=   AssetLoadManager.GetThis().InstantiateObject("Pr_SmokeBomb_S", Vector3.zero);
     // Only x and z come from the player. y keeps the height the prefab had when it was
     // instantiated at the origin.
     go.transform.position = new Vector3(player.transform.position.x, go.transform.position.y, player.transform.position.z);
        if (go)
        {
            player.m_BufferManager.AddBuffer(i_Group, enum_CharaterBufferType.蒙眼, f_SmokingTime,0,0,go);
        }
        i_CurAttckTime++;
    }
}
