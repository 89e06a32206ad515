/*
 * Marks a path point in the editor with a small blue wire sphere.
 */
using UnityEngine;

public class cls_PathPoint : MonoBehaviour
{


    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, 0.05f);
    }
}
