/*
 * An elf that takes a burger from the player it hits. GetReadyToAttack sends a network attack
 * message with the target's id and the elf's x and z. HitPlayer and HitTarget switch the elf to
 * AttackBack and reduce the player's burgers. AttackBackDoing sends a message naming the target,
 * but only on the local player's side.
 */
using UnityEngine;

public class SnatchElfController : cls_Elf
{
    public override void HitPlayer(Collider other)
    {
        m_ElfState = ElfState.AttackBack;
        PlayerController3 player = other.GetComponent<PlayerController3>();
        // The null and count checks keep ReduceHumburg from running on a player who holds no food.
        if (player.m_FoodsList!=null&&player.m_FoodsList.Count>0)
        {
            GameObject.Find("UI_NetworkPlaying/NetWorkPlayingUI").GetComponent<NetWorkPlayingUI>().Show_PropAlert("成功偷到汉堡！！！");
            player.ReduceHumburg();
        }
      
    }

    public override void GetReadyToAttack()
    {
        PlayerController3 player = m_Target.GetComponent<PlayerController3>();

        MSG_FairyAttack movemsg = new MSG_FairyAttack();

        movemsg.tid = player.GetPlayerID();
        movemsg.id = 12;
        movemsg.x = this.gameObject.transform.position.x;
        movemsg.z = this.gameObject.transform.position.z;

        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageSnatchSpriteAttack(movemsg);
    }

    public void HitTarget(MSG_FairyHit hit, PlayerController3 player)
    {
        m_ElfState = ElfState.AttackBack;
        if (player.m_FoodsList != null && player.m_FoodsList.Count > 0)
        {
            player.ReduceHumburg();
        }
    }

    protected override void AttackBackDoing()
    {
        if (is_myPlayer)
        {
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMssageGetHumber(m_Target.GetComponent<PlayerController3>().GetPlayerID());
        }

    }

}
