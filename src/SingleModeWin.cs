/*
 * Destroys Receiver when one is set, then destroys its own GameObject.
 */
using UnityEngine;

public class SingleModeWin : MonoBehaviour {

    public GameObject Receiver;

    void DelayDestroy()
    {
        if (Receiver)
        {
            GameObject.Destroy(Receiver);
        }

        GameObject.Destroy(this.gameObject);
    }
}
