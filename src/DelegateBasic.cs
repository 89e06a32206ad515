/*
 * Shows a multicast delegate. Start subscribes two handlers, and the OnGUI button fires the
 * delegate.
 */
using UnityEngine;

public class DelegateBasic : MonoBehaviour
{
    public delegate void MyDelegate(string arg1);

    public MyDelegate myDelegate;

    void Start()
    {
        // Both handlers are added with +=, so one invocation calls myFunciton1 and then
        // myFunciton2, each logging the same argument.
        myDelegate += new MyDelegate(myFunciton1);
        myDelegate += new MyDelegate(myFunciton2);
    }


    void Update()
    {

    }

    void OnGUI()
    {
        if (GUILayout.Button("INVOKE"))
        {
            myDelegate("Invoke....");
        }
    }

    void myFunciton1(string s)
    {   
        Debug.Log("myFunciton1 " + s);
    }

    void myFunciton2(string s)
    {   
        Debug.Log("myFunciton2 " + s);
    }
}
