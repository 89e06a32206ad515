/*
 * One dialog prefab serves several account changes: head image, password, nickname and email. The
 * caller runs one Intial* method to prepare the fields, and the matching button callback checks
 * input_Array, sends the change request and closes the dialog. OnActivate keeps
 * currentActiveCheckBox in step with the ticked head image, which the head callback compares with
 * the starting one.
 */
using UnityEngine;
using JsonFx.Json;

public class UI_ChangeInfoMessageBox : MonoBehaviour 
{
    private int PanelID;
    
    public UILabel[] label_Array;
    public UIInput[] input_Array;
    public GameObject[] checkboxGO;
    bool isGuest;
    string str_Message;
    int currentActiveCheckBox;
    int origCheckBox;
    
    public void IntialChangeHead(Animal animal)
    {
        // headImageId is used as an index into checkboxGO. origCheckBox keeps the starting choice
        // so that a request is sent only when the choice changes.
        currentActiveCheckBox = animal.headImageId;
        for (int i = 0; i < checkboxGO.Length; i++)
        {
            if (currentActiveCheckBox == i)
            {
                checkboxGO[i].transform.GetComponent<UICheckbox>().isChecked = true;
                origCheckBox = i;
            }
            else
            {
                checkboxGO[i].transform.GetComponent<UICheckbox>().isChecked = false;
            }
        }
    }

    public void IntialChangePassword(Animal animal)
    {
        // A 32-character password marks a guest account. The old-password label is removed and the
        // old-password field is filled in and locked.
        if (animal.password.Length == 32)
        {
            Destroy(label_Array[0].gameObject);
            input_Array[0].text = cls_PlayerData.GetPlayerData().GetMyAnimal().password;
            input_Array[0].enabled = false;
            isGuest = true;
        }
    }

    public void IntiaChangeNikeName(Animal animal)
    {
        label_Array[2].text = animal.userName;
    }

    public void IntiaChangeEmail(Animal animal)
    {
        label_Array[2].text = animal.mail;
    }
    

    void CallBackCancel()
    {
        UICamera.ReturnBackUICamera();
        Destroy(gameObject);
    }

    void CallBackChangeNickName()
    {
        if (string.IsNullOrEmpty(input_Array[0].text))
        {
            str_Message = "请输入新昵称";
            // The nickname message is shown after 0.3 seconds; the other checks show theirs at
            // once.
            Invoke("DelayShowMessage", 0.3f);                                 
        }
        else
        {
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageChangeNickName(input_Array[0].text);
            CallBackCancel();
        }
    }
    void CallBackChaneHead()
    {
        if (origCheckBox != currentActiveCheckBox)
        {
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageChangeMyHead(currentActiveCheckBox);
        }
        CallBackCancel();
    }

    /// <summary>
    /// Checks run in order: old password not empty, old password equal to the stored one, new
    /// password not empty, then confirmation equal to the new password. Only the first failure is
    /// reported.
    /// </summary>
    void CallBackChangePassWord()
    {
        if (string.IsNullOrEmpty(input_Array[0].text))
        {
            str_Message = "旧密码不能为空";
            DelayShowMessage();
        }
        else if (input_Array[0].text != cls_PlayerData.GetPlayerData().GetMyAnimal().password)
        {
            str_Message = "旧密码输入不正确";
            DelayShowMessage();
        }
        else if (string.IsNullOrEmpty(input_Array[1].text))
        {
            str_Message = "密码不能为空";
            DelayShowMessage();
        }
        else if (input_Array[1].text != input_Array[2].text)
        {
            str_Message = "确认密码与新密码不一致";
            DelayShowMessage();
        }
        else
        {
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageChangePassWord(input_Array[0].text, input_Array[1].text);
            CallBackCancel();
        }
    }

    void CallBackChangeEmail()
    {
        if (string.IsNullOrEmpty(input_Array[0].text))
        {
            str_Message = "请输入新邮箱";
            DelayShowMessage();
        }
        else if (!UI_HallChangeInfo.IsValidEmail(input_Array[0].text))
        {
            str_Message = "邮箱格式可能不正确";
            DelayShowMessage();
        }
        else
        {
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageChangeMyEmail(input_Array[0].text);
            CallBackCancel();
        }
    }

    public void OnActivate(bool active)
    {
        if (active)
        {
            for (int i = 0; i < checkboxGO.Length; i++)
            {
                if (checkboxGO[i].GetComponent<UICheckbox>().isChecked)
                {
                    // If more than one box is ticked, the last one wins.
                    currentActiveCheckBox = i;
                }
            }
        }
    }

    private void DelayShowMessage()
    {
        cls_ObjectCClass.ShowMessageBox(1, string.Empty, str_Message,"确定",string.Empty,string.Empty,string.Empty);
    }

    void Start()
    {
        UICamera.SetEnableCameraByTag("Camera_ChangeInfoMB");
    }

    void Update()
    {
    }
}
