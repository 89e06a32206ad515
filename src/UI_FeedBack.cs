/*
 * Feedback dialog. It rejects empty text; otherwise it shows the text in the content label, sends
 * it, and clears the input. Closing restores the previous camera and destroys the dialog.
 */
using UnityEngine;

public class UI_FeedBack : MonoBehaviour
{
    public UIInput label_input;
    public UILabel label_content;
    

    void Awake()
    {
        UICamera.SetEnableCameraByTag("Camera_FeedBack");
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnSubmit()
    {
        if (string.IsNullOrEmpty(label_input.text))
        {
            cls_ObjectCClass.ShowMessageBox(0, string.Empty, "内容不能为空。", null, string.Empty, string.Empty, string.Empty);
        }
        else
        {
            label_content.text = label_input.text;
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageFeedBack(string.Empty,label_input.text);
            label_input.text = string.Empty;
        }
    }

    void OnCallBackDestroy()
    {
        UICamera.ReturnBackUICameraEX();
        Destroy(gameObject);
    }
}
