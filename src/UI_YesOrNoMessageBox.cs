/*
 * A two-button confirmation box. Init or Init2 sets the text and up to two receivers.
 * CallBackTrueFunc sends the first callback message and CallBackFalseFunc the second; each
 * restores the UI camera and destroys the box. Both log an error when no Init has succeeded, but
 * still close the box.
 */
using UnityEngine;

/* 
 * 
 * 
 * use init function initial this message box
 * set message 
 * 2 function
 * 
 * when the focus is close the screen $_True_$ : call the function1
 * 
 * else $_False_$ : call the function2
 * 
 * 
 * 
 * */

public class UI_YesOrNoMessageBox : MonoBehaviour
{
    public UILabel label_Descript;
    public UILabel label_Comfirm;
    public UILabel label_Cancel;

    /// <summary>
    /// Receiver and method for the confirm button, stored by every successful Init or Init2.
    /// </summary>
    private GameObject go_MessageRecevier1 = null;
    private string s_CallBackFunction1 = null;

    /// <summary>
    /// Receiver and method for the cancel button. They stay null unless both are given, and then
    /// cancel only closes the box.
    /// </summary>
    private GameObject go_MessageRecevier2 = null;
    private string s_CallBackFunction2 = null;

    private bool b_Init = false;

    // Use this for initialization

    public void Init(string descript, GameObject messageRecevier, string s_Funciton, GameObject messageRecevier2=null, string s_Function2 = "")
    {
        // The message-box camera is enabled first, even when the checks below then reject the
        // call.
        UICamera.SetEnableCameraByTag("Camera_messageBox");

        // Needs a receiver and a non-empty method name. On failure nothing is stored and b_Init
        // stays false.
        if (!messageRecevier || s_Funciton == string.Empty)
        {
            Debug.LogError("Init message box false , please check the value !");
            return;
        }

        label_Descript.text = descript;

        go_MessageRecevier1 = messageRecevier;
        s_CallBackFunction1 = s_Funciton;

        if (messageRecevier2 && s_Function2 != string.Empty)
        {
            go_MessageRecevier2 = messageRecevier2;
            s_CallBackFunction2 = s_Function2;
        }

        b_Init = true;
    }
    // Use this for initialization
    public void Init2(string descript, GameObject messageRecevier, string s_Funciton, GameObject messageRecevier2 = null, string s_Function2 = "",string s_Comfrim = "", string s_Cancel = "")
    {
        // Init2 works like Init but checks only the receiver, so an empty confirm method is
        // accepted. It also replaces the button captions when non-empty ones are given.
        UICamera.SetEnableCameraByTag("Camera_messageBox");

        if (!messageRecevier)
        {
            Debug.LogError("Init message box false , please check the value !");
            return;
        }

        label_Descript.text = descript;
        if (s_Comfrim != string.Empty)
        {
            label_Comfirm.text = s_Comfrim;
        }
        if (s_Cancel != string.Empty)
        {
            label_Cancel.text = s_Cancel;
        }
        go_MessageRecevier1 = messageRecevier;
        s_CallBackFunction1 = s_Funciton;

        if (messageRecevier2 && s_Function2 != string.Empty)
        {
            go_MessageRecevier2 = messageRecevier2;
            s_CallBackFunction2 = s_Function2;
        }

        b_Init = true;
    }

    public void CallBackTrueFunc()
    {
        UICamera.ReturnBackUICamera();
        if (b_Init)
        {
            // An empty method stored through Init2 makes confirm send nothing.
            if (go_MessageRecevier1 && s_CallBackFunction1 != string.Empty)
            {
                go_MessageRecevier1.SendMessage(s_CallBackFunction1);
            }
        }
        else
        {
            Debug.LogError(" Have not init !");
        }

        // The box is destroyed in every case, whether or not it was initialised.
        Destroy(gameObject);
    }

    public void CallBackFalseFunc()
    {
        UICamera.ReturnBackUICamera();
        if (b_Init)
        {
            if (go_MessageRecevier2 && s_CallBackFunction2 != string.Empty)
            {
                go_MessageRecevier2.SendMessage(s_CallBackFunction2);
            }
        }
        else
        {
            Debug.LogError(" Have not init !");
        }

        Destroy(gameObject);
    }
}
