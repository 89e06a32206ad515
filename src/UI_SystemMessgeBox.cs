/*
 * Fills a message box's title and text. When the box is closed through OnCallBackDestroy, it
 * restores the UI camera, sends an optional callback message, re-shows the new-player guide if it
 * is at the 显示商城 step, and destroys the box. The callback target is given either by object name,
 * looked up only at close time, or by direct reference.
 */
using UnityEngine;

public class UI_SystemMessgeBox : MonoBehaviour
{
    public GameObject label_Title;
    public GameObject label_description;
    private string str_unityGO, str_unityFuc;
    private GameObject RecieveObject;
    // Use this for initialization

    public void SetMessageBox(string title, string description, string unityGO, string unityFunction)
    {
        label_Title.GetComponent<UILabel>().text = title;
        label_description.GetComponent<UILabel>().text = description;
        str_unityGO = unityGO;
        str_unityFuc = unityFunction;
    }

    public void SetMessageBox(string title, string description, GameObject unityGO, string unityFunction)
    {
        label_Title.GetComponent<UILabel>().text = title;
        label_description.GetComponent<UILabel>().text = description;
        RecieveObject = unityGO;
        str_unityFuc = unityFunction;
    }

    void OnCallBackDestroy()
    {
        UICamera.ReturnBackUICamera();
        // The name lookup needs both strings non-empty and is skipped when no object has that
        // name.
        if (!string.IsNullOrEmpty(str_unityGO) && !string.IsNullOrEmpty(str_unityFuc))
        {
            GameObject go_Temp = GameObject.Find(str_unityGO);
            if (go_Temp)
            {
                go_Temp.SendMessage(str_unityFuc);
            }
        }
        // Used by the overload that takes a GameObject, which sends straight to that object.
        if (RecieveObject && str_unityFuc != string.Empty)
        {
            RecieveObject.SendMessage(str_unityFuc);
        }

        if (GlobalController.m_CurrentGameSettings.b_NewPlayerMention && GlobalController.m_CurrentGameSettings.i_NewGuideStep == (int)enum_NewGuideStep.显示商城)
        {
            HallManager.shareInstance.m_NewGuideUI.ShowStep(GlobalController.m_CurrentGameSettings.i_NewGuideStep);
        }
        Destroy(gameObject);
    }
    void Start()
    {
        // Renames the object and switches to the camera tagged Camera_messageBox;
        // OnCallBackDestroy restores it.
        name = "UI_SystemMessgeBox";
        UICamera.SetEnableCameraByTag("Camera_messageBox");
    }
}
