/*
 * Trigger volume that reacts by type: a Hole makes an entering object tagged Player fall through
 * its PlayerController3, while gauze or any other type does nothing.
 */
using UnityEngine;

public class cls_Collider : MonoBehaviour
{
    public enum_ColliderType m_ColliderType;
    
    void OnTriggerEnter(Collider other)
    {
        switch(m_ColliderType)
        {
            case enum_ColliderType.gauze:
                break;

            case enum_ColliderType.Hole:
                if (other.gameObject.tag == "Player")
                {
                    other.gameObject.GetComponent<PlayerController3>().LetPlayerFallDown();
                }
                break;
        }
    }
}
