/*
 * Drives the account panel in the hall. Start registers the instance in a static field, enables
 * the panel's camera and fills the profile labels from the local player's data; tab and gender
 * checkboxes switch panels and record the chosen gender. Button handlers validate input, then pass
 * account changes, registrations and password recovery to the network layer, or open prefab
 * dialogs for editing head, nickname, password and email. The account and password sent by a
 * change or registration are cached so Renew can send them again. The return button restores the
 * previous camera, reinitialises the hall and destroys this panel.
 */
using UnityEngine;
using System.Text.RegularExpressions;
public class UI_HallChangeInfo : MonoBehaviour 
{

    public GameObject[] checkboxGO;         //切换CHECKBOX
    public GameObject[] panelGO;            //Panel
    public UISprite sprite_head;            //头像
    public UISprite sprite_gender;          //性别
    public UILabel label_InfoAccount;       //账户信息账户
    public UILabel label_InfoPassword;      //账户信息密码
    public UILabel label_InfoNickName;      //账户信息昵称
    public UILabel label_Email;


    public UIInput input_regist_account;
    public UIInput input_regist_password;
    public UIInput input_regist_confirmPassword;
    public UIInput input_regist_nickname;
    public UIInput input_regist_email;

    public int i_Gender;                    //性别  


    public GameObject[] checkboxGenderGO;      //性别选择

    /// <summary>
    /// Set in Start and returned by Get_UI_ChangeInfo, so callers get null before Start runs, and a
    /// later instance replaces it.
    /// </summary>
    private static UI_HallChangeInfo changeInfo;



    #region 条目名字缓存

    private string str_male = "Ui_Room_Gender_02" ;
    private string str_female = "Ui_Room_Gender_01";


    #endregion

    #region 全局变量
    /// <summary>
    /// Filled by CallBackRenew and CallBackRegist with the values they last sent; Renew sends
    /// these, so it relies on one of those having run first.
    /// </summary>
    private string str_tmpAccount;       //帐号更改时缓存
    private string str_tmpPassword;      //密码更改时缓存

    public UIInput input_Account;
    public UIInput input_Password;

    private int currentActiveCheckBox;   //当前选中的页签
    #endregion

    public static UI_HallChangeInfo Get_UI_ChangeInfo() {
        return changeInfo;
    }

    void Start()
    {
        this.name = "UI_Hall_ChangeInfo";
        changeInfo = this;
        UICamera.SetEnableCameraByTag("Camera_ChangeInfo");
        UpdateMyInfo(cls_PlayerData.GetPlayerData().GetMyAnimal());
    }

    //切换账号时，发送切换账号信息给服务器
    public void Renew() {
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendRenew(str_tmpAccount, str_tmpPassword);
    }

    //切换页签时，显示对应的面板
    public void OnActivate(bool active) {
        // Every checkbox change fires this, but only events with active true rebuild the panels.
        // The panel at the same index as a checked box is shown and the rest are hidden, so
        // panelGO must be at least as long as checkboxGO.
        if (active)
        {
            int i = 0;
            while (i < checkboxGO.Length)
            {
                if (checkboxGO[i].GetComponent<UICheckbox>().isChecked)
                {
                    currentActiveCheckBox = i;
                    panelGO[i].SetActive(true);
                }else
                {
                    panelGO[i].SetActive(false);
                }
                i++;
            }
        }
    }

    public void OnActiveGender(bool active) {
        if (active)
        {
            // Stores the index of the checked gender box: if several are checked the last one
            // wins, and if none is checked i_Gender keeps its previous value. This index is what
            // registration sends as gender.
            for (int i = 0; i < checkboxGenderGO.Length; i++)
            {
                if (checkboxGenderGO[i].GetComponent<UICheckbox>().isChecked)
                {
                    i_Gender = i;
                }
            }
        }
    }

    //返回按钮点击
    public void CallBackButtonReturn()
    {
        // The previous UI camera is restored before the panel is destroyed; the hall is
        // re-initialised only when an object named HallManager exists.
        UICamera.ReturnBackUICameraEX();
        GameObject hallManager = GameObject.Find("HallManager");
        if (hallManager)
        {
            hallManager.GetComponent<HallManager>().InitGameHall();
        }
        Destroy(gameObject);
    }

    //更新个人资料页面的信息
    public void UpdateMyInfo(Animal animal)
    {
        label_InfoAccount.text = animal.account;
        label_InfoNickName.text = animal.userName;
        label_Email.text = animal.mail;
        label_InfoPassword.text = animal.password;
        // sex 0 selects the female icon and any other value the male one; head sprite names are
        // the icon prefix plus headImageId+1, so id 0 gives suffix 1.
        if (animal.sex == 0)
        {
            sprite_gender.spriteName = str_female;
        }else
        {
            sprite_gender.spriteName = str_male;
        }
        sprite_head.spriteName = ImageName.ImageName_HeadIcon + (animal.headImageId + 1);

        // GameObject.Find returns null when the hall is absent, and the hall update is then
        // skipped.
        GameObject hallGO = GameObject.Find("HallManager");
        HallManager hall = hallGO != null ? hallGO.GetComponent<HallManager>() : null;
        if (hall != null)
        {
            // The hall header is refreshed from the stored player data, not from the animal
            // argument, so the two agree only when the argument is the local player's data.
            hall.m_headSprite.spriteName = ImageName.ImageName_HeadIcon + (cls_PlayerData.GetPlayerData().GetMyAnimal().headImageId + 1);
            hall.m_nickName.GetComponent<UILabel>().text = cls_PlayerData.GetPlayerData().GetMyAnimal().userName;
        }
    }


    //验证是否是有效的邮箱地址

    public static bool IsValidEmail(string email)
    {
        string pattern = @"^\s*([A-Za-z0-9_-]+(\.\w+)*@([\w-]+\.)+\w{2,10})\s*$";
        return Regex.IsMatch(email, pattern);
    }

    //头像变更按钮点击
    private void CallBackShowChangeHead()
    {
        // Each change dialog is loaded from Resources and handed the local player's data, so the
        // prefab must carry a UI_ChangeInfoMessageBox component.
        GameObject obj = Instantiate(Resources.Load("Prefabs/UI/UI_Change_head")) as GameObject;
        obj.GetComponent<UI_ChangeInfoMessageBox>().IntialChangeHead(cls_PlayerData.GetPlayerData().GetMyAnimal());
    }

    //昵称变更按钮点击
    private void CallBackShowChangeNickName()
    {
        GameObject obj = Instantiate(Resources.Load("Prefabs/UI/UI_Change_Nickname")) as GameObject;
        obj.GetComponent<UI_ChangeInfoMessageBox>().IntiaChangeNikeName(cls_PlayerData.GetPlayerData().GetMyAnimal());
    }

    //更改密码按钮点击
    private void CallBackShowChangePassWord()
    {
        GameObject obj = Instantiate(Resources.Load("Prefabs/UI/UI_Change_Password")) as GameObject;
        obj.GetComponent<UI_ChangeInfoMessageBox>().IntialChangePassword(cls_PlayerData.GetPlayerData().GetMyAnimal());
        
    }

    //更改邮箱按钮点击
    private void CallBackShowChangeEmail()
    {
        GameObject obj = Instantiate(Resources.Load("Prefabs/UI/UI_Change_Email")) as GameObject;
        obj.GetComponent<UI_ChangeInfoMessageBox>().IntiaChangeEmail(cls_PlayerData.GetPlayerData().GetMyAnimal());

    }

    //切换账户按钮点击
    private void CallBackRenew()
    {
        // Both fields must be non-empty; the entered values are cached before sending so a later
        // Renew reuses them.
        if (string.IsNullOrEmpty(input_Account.text) || string.IsNullOrEmpty(input_Password.text))
        {
            cls_ObjectCClass.ShowMessageBox(1, string.Empty, "请输入帐号和密码", "确定", string.Empty, string.Empty, string.Empty);
        }else
        {

            str_tmpAccount = input_Account.text;//帐号更改时缓存
            str_tmpPassword = input_Password.text;
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageChangeAccount(input_Account.text, input_Password.text);
        }
    }


    //注册按钮点击
    private void CallBackRegist()
    {
        //用户名
        if (string.IsNullOrEmpty(input_regist_account.text))
        {
            // Each check shows one message and returns, so only the first failing check is
            // reported, in the order account, password, confirmation, nickname, email, email
            // format, then password match.
            cls_ObjectCClass.ShowMessageBox(0, "请输入用户名", string.Empty, "确定", string.Empty, string.Empty, string.Empty);
            return;
        }
        //密码
        if (string.IsNullOrEmpty(input_regist_password.text)) {
            cls_ObjectCClass.ShowMessageBox(0, "请输入密码", string.Empty, "确定", string.Empty, string.Empty, string.Empty);
            return;
        }
        //确认密码
        if (string.IsNullOrEmpty(input_regist_confirmPassword.text)) {
            cls_ObjectCClass.ShowMessageBox(0, "请输入确定密码", string.Empty, "确定", string.Empty, string.Empty, string.Empty);
            return;
        }
        //昵称
        if (string.IsNullOrEmpty(input_regist_nickname.text)) {
            cls_ObjectCClass.ShowMessageBox(0, "请输入昵称", string.Empty, "确定", string.Empty, string.Empty, string.Empty);
            return;
        }
        //邮箱               
        if (string.IsNullOrEmpty(input_regist_email.text)) {
            cls_ObjectCClass.ShowMessageBox(0, "请输入邮箱地址", string.Empty, "确定", string.Empty, string.Empty, string.Empty);
            return;
        }
        //邮箱格式错误
        if (!IsValidEmail(input_regist_email.text)) {
            cls_ObjectCClass.ShowMessageBox(0, "邮箱地址格式不正确", string.Empty, "确定", string.Empty, string.Empty, string.Empty);
            return;
        }
        if (input_regist_password.text != input_regist_confirmPassword.text)
        {
            cls_ObjectCClass.ShowMessageBox(0, "前后输入密码不一致", string.Empty, "确定", string.Empty, string.Empty, string.Empty);
            return;
        }
        //生成一条注册信息
        //保存账户
        MSG_RegistInfo info = new MSG_RegistInfo();
        info.str_Account = input_regist_account.text;
        info.str_NickName = input_regist_nickname.text;
        info.str_Password = input_regist_password.text;
        info.str_Email = input_regist_email.text;       //邮箱
        // New accounts start with head id 0 and the gender index chosen on the gender checkboxes.
        info.headID = 0;
        info.gender = i_Gender;
        //注册全局账户
        str_tmpAccount = input_regist_account.text;
        str_tmpPassword = input_regist_password.text;   //密码
        cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMessageRegistEX(info);
    }

    //忘记密码按钮点击
    private void CallBackForgetPassword()
    {
        // Password recovery needs only the account name typed in the change-account field.
        if (string.IsNullOrEmpty(input_Account.text))
        {
            cls_ObjectCClass.ShowMessageBox(1, string.Empty, "请输入要找回的帐号", "确定", string.Empty, string.Empty, string.Empty);
        }else
        {
            cls_SmartFoxNetwork.GetSmartFoxNetwork().SendMesssageForgetPassword(input_Account.text);            
        }
    }

    // Update is called once per frame
    void Update () 
    {
        
    }
}
