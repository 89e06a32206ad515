/*
 * Keeps one process-wide SmartFoxClient in a static field; initialized is true once Connection
 * holds a non-null client.
 */
using UnityEngine;

public class SmartFox : MonoBehaviour {
    private static SmartFoxClientAPI.SmartFoxClient smartFox;
   
    public static SmartFoxClientAPI.SmartFoxClient Connection {
        get { return smartFox; }
		set {smartFox = value;}
    }
   
    public static bool initialized {
        get {return smartFox != null;}
       
    }
}
