/*
 * Breaks an object apart when something enters its trigger. The children become physics pieces
 * that fall on their own, and then the parent is removed.
 */
using UnityEngine;

public class BreakCrashTest : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("test");
        foreach (Transform tran in gameObject.transform)
        {
            if (tran.name!= "Sp_Underground_Bridge_Damage_07")
            {
                // Every child except the one with this name gets a Rigidbody with gravity and a
                // FallOnFloorTest, which cleans it up later.
                tran.gameObject.AddComponent<Rigidbody>();
                tran.gameObject.rigidbody.useGravity = true;
                tran.gameObject.AddComponent<FallOnFloorTest>();
            }
            
        }
        // Detaching first lets the children outlive the parent's Destroy. The excluded child is
        // detached as well.
        gameObject.transform.DetachChildren();
        Destroy(gameObject);
    }
}
