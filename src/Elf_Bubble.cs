/*
 * A companion that hovers at a fixed offset from its owner and faces the way the owner's model
 * faces. Every f_PutBubbleInterval seconds it resets its timer. Only on the owner's own client
 * does it also send a water-bubble placement message to the server. SetOwner must run before the
 * bubble is used, because it fills the owner and model transforms and the local-player flag.
 */
using UnityEngine;
[RequireComponent(typeof(SphereCollider), typeof(Rigidbody))]
public class Elf_Bubble : MonoBehaviour
{
    public float f_DestoryTime = 30;
    public float f_PutBubbleInterval = 5;
    private float f_CurPutBubbleTime = 0;
 [HideInInspector]
	public Transform m_Owner;
    private Transform m_OwnerModel;
    public Vector3 vec_RelativePosition = new Vector3(-1.6f, 1.0f, 0.5f);
    private bool is_myPlayer;
    private int i_Group;
    void Start()
    {
        if (audio)
        {
            audio.volume = GlobalController.m_CurrentGameSettings.f_SoundVolume;
        }
    }
    void Update()
    {
        StayFlying();
        f_CurPutBubbleTime += Time.deltaTime;
        if (f_CurPutBubbleTime > f_PutBubbleInterval)
        {
            if (is_myPlayer)
            {
                PutBubble();
            }
            // The timer resets on every client, so remote copies keep the same rhythm without
            // sending anything.
            f_CurPutBubbleTime = 0;
        }
       
    }
    private void PutBubble()
    {
        // The bubble goes 1.5 units behind the owner along the model's facing. For example, an
        // owner at the origin facing +z gives (0, 0, -1.5). Only x and z are sent.
        Vector3 vec = m_Owner.position - m_OwnerModel.forward * 1.5f ;
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessagePutWaterBubble(vec.x, vec.z);
    }
    private void StayFlying()
    {
        if (m_Owner)
        {
            // The offset is in world space, so it does not turn with the owner.
            transform.position = m_Owner.position + vec_RelativePosition;
            transform. forward =m_OwnerModel.forward ;
        }
    }
    public void SetOwner(Transform o)
    {
        m_Owner = o;
       PlayerController3 p3= m_Owner.GetComponent<PlayerController3>();
       is_myPlayer = p3.GetPlayerID() == cls_PlayerData.GetPlayerData().GetMyAnimal().animalId ? true : false;
       m_OwnerModel = m_Owner.GetComponent<PlayerController3>().m_PlayerModel.transform;   
    }
    public void SetGroup(int i)
    {
        i_Group = i;
    }
}
