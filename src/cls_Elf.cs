/*
 * Base behaviour for elves that fly beside an owner and attack other players. Update runs three
 * states. Stay holds the elf at a fixed offset and, on the owner's own machine, searches for the
 * nearest other player within f_AttackRange. GoAttack flies at the target, and AttackBack returns
 * to the owner. GetReadyToAttack, HitPlayer and AttackBackDoing are empty virtual hooks here.
 * AddAttackTime counts attacks up to i_MaxAttckTime. SetOwner must run before Update, because
 * every state reads m_Owner.
 */
using UnityEngine;
using System.Collections;

public class cls_Elf : MonoBehaviour 
{
    public enum ElfState
    {
        Stay , 
        GoAttack , 
        AttackBack
    }

    protected int i_CurAttckTime = 0;               //当前已经攻击的次数

    public float f_DestoryTime = 40;                
    public float f_Weight = 20;
    public float f_FlySpeed = 4.0f;                 //飞行速度
    public float f_AttackRange = 7.0f;              //对某个目标的检查然后追逐的范围(自身距离目标的距离)
    public float f_NoChasingRange = 10.0f;          //飞到自己Target和自己的距离多少后，不再进行追逐
    public Vector3 vec_RelativePosition = new Vector3(-1.6f, 1, 0.5f);         //自己和小精灵的相对位置
    public int i_MaxAttckTime = 3;                  //最大攻击次数

    protected string s_Annoucement2 = string.Empty;

    [HideInInspector]
    public Transform m_Owner;
    protected Transform m_OwnerModel;               
    protected Transform m_Target;
    /// <summary>
    /// The list is filled once in Start, so only players tagged at that moment can become targets.
    /// </summary>
    protected System.Collections.ArrayList List_Players = new System.Collections.ArrayList();
    protected bool is_myPlayer;                     //判断搜索到的目标是否是自己的Owner
    protected int i_Group;								//所属的组编号
    protected ElfState m_ElfState;

    // Use this for initialization
    void Start()
    {
        if (audio)
        {
            audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
        }

        GameObject[] objects = GameObject.FindGameObjectsWithTag("Player");
        if (objects.Length == 0)
        {
            Debug.Log("No Player Here , Please Check Bug !!");
        }
        for (int i = 0; i < objects.Length; i++)
        {
            List_Players.Add(objects[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (i_CurAttckTime >= i_MaxAttckTime)
        {
            // Once the limit is reached, the state machine stops and the owner's buffer for this
            // group is removed on every frame after that. The owner must carry PlayerController3.
            m_Owner.GetComponent<PlayerController3>().m_BufferManager.RemoveBuffer(i_Group);
        }
        else
        {
            switch (m_ElfState)
            {
                case ElfState.Stay:
                    //检查Target
                    SearchTarget();
                    StayFlying();
                    break;
                case ElfState.GoAttack:
                    //进攻前往Target
                    AttackTarget();
                    break;
                case ElfState.AttackBack:
                    //回到Player
                    AttackBack();
                    break;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Touches by the owner are ignored, and any other player goes to HitPlayer.
        if (other.tag == "Player" && other.gameObject != m_Owner.gameObject)
        {
            HitPlayer(other);
        }
    }

    public virtual void HitPlayer(Collider other)
    {
    }

    public virtual void GetReadyToAttack()
    {
    }

    private void SearchTarget()
    {
        // An existing target is dropped when it is farther than f_AttackRange from the owner, not
        // from the elf.
        if (m_Target && is_myPlayer)
        {
            if ((m_Target.position - m_Owner.position).magnitude > f_AttackRange)
            {
                m_Target = null;//去掉目标
            }
        }

        // Only the owner's own machine searches, because is_myPlayer is false everywhere else.
        if (!m_Target && is_myPlayer)
        {
            for (int i = 0; i < List_Players.Count; i++)
            {
                if (!(GameObject)List_Players[i] || !m_Owner || (GameObject)List_Players[i] == m_Owner.gameObject)
                    continue;

                if ((((GameObject)List_Players[i]).transform.position - m_Owner.position).magnitude < f_AttackRange)
                {
                    if (!m_Target)//如果没指定目标，则将目标指定为检测到的第一个
                    {
                        m_Target = ((GameObject)List_Players[i]).transform;
                    }
                    else
                    {
                        //如果当前目标离得远 , 则替换为检测到的目标
                        if ((m_Target.position - m_Owner.position).magnitude >= (((GameObject)List_Players[i]).transform.position - m_Owner.position).magnitude)
                        {
                            m_Target = ((GameObject)List_Players[i]).transform;
                        }
                    }
                }
            }

            //如果检测到目标，则进行攻击
            if (m_Target)
            {
                GetReadyToAttack();
            }
        }
    }

    protected void AttackTarget()
    {
        // Chasing stops when the target is gone or has moved more than f_NoChasingRange from the
        // owner.
        if (!m_Target || (m_Target.position - m_Owner.position).magnitude > f_NoChasingRange)
        {
            m_ElfState = ElfState.AttackBack;
            return;
        }

        //当检测到第一个目标后，则进攻
        transform.forward = (m_Target.position - transform.position).normalized;
        // The elf heads half a unit above the target at f_FlySpeed units per second, 4 by default.
        transform.position += (m_Target.position - transform.position + new Vector3(0, 0.5f, 0)).normalized * Time.deltaTime * f_FlySpeed;
    }

    /// <summary>
    /// Lets other code start an attack directly, without going through SearchTarget.
    /// </summary>
    public void SetSpriteToAttack(Transform attackTransform)
    {
        m_ElfState = ElfState.GoAttack;
        m_Target = attackTransform;
    }

    protected void AttackBack()
    {
        transform.forward = (m_Owner.position - transform.position).normalized;
        // The offset is added in world space and does not rotate with the owner, so an owner at
        // (0, 0, 0) puts home at (-1.6, 1, 0.5).
        transform.position += (m_Owner.position + vec_RelativePosition - transform.position).normalized * Time.deltaTime * f_FlySpeed;
        // Within 0.2 of home the elf returns to Stay, which pins it exactly to the offset on the
        // next frame, and AttackBackDoing runs.
        if ((transform.position - (m_Owner.position + vec_RelativePosition)).magnitude < 0.2f)
        {
            m_ElfState = ElfState.Stay;
            AttackBackDoing();
        }
    }

    protected virtual void AttackBackDoing()
    {
    }

    protected void StayFlying()
    {
        if (m_Owner)
        {
            transform.position = m_Owner.position + vec_RelativePosition;
            transform.forward = m_OwnerModel.forward;
        }
    }

    public void SetOwner(Transform o)
    {
        m_Owner = o;
        PlayerController3 temp = m_Owner.GetComponent<PlayerController3>();
        // is_myPlayer is true when the owner's player ID equals the local animal's ID. It gates
        // target search.
        is_myPlayer = temp.GetPlayerID() == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId ? true : false;
        // The owner's model supplies the facing the elf copies while it stays beside the owner.
        m_OwnerModel = m_Owner.GetComponent<PlayerController3>().m_PlayerModel.transform;
    }

    public void SetGroup(int i)
    {
        i_Group = i;
    }

    public void SetAnnoucement2(string s)
    {
        s_Annoucement2 = s;
    }

    public void ShowAnnoucement2()
    {
        LevelManager.GetThis().m_PlayingUIComponent.Show_PropAlert(s_Annoucement2);
    }

    //增加攻击次数(在update里，如果达到最大攻击次数则移除buffer)
    public void AddAttackTime()
    {
        i_CurAttckTime++;
    }
}
