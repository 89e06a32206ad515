// Screens of the account jobs that the host doesn't build: the hall's change-info screen and its four
// edit boxes, the feedback box, and the option panel whose texts the language choice reloads.
using UnityEngine;
using static Host.Scenes;

static class AccountScreens
{
	public static readonly string[] EditBoxes = { "UI_Change_head", "UI_Change_Nickname", "UI_Change_Password", "UI_Change_Email" };

	/// <summary>Registers the change-info screen, its edit boxes (three labels, three inputs, four head checkboxes) and the feedback box.</summary>
	public static void RegisterPrefabs()
	{
		Wire(Prefab("Prefabs/UI/UI_Hall_ChangeInfo").AddComponent<UI_HallChangeInfo>());
		foreach (string name in EditBoxes)
		{
			GameObject p = Prefab("Prefabs/UI/" + name);
			UI_ChangeInfoMessageBox box = p.AddComponent<UI_ChangeInfoMessageBox>();
			box.label_Array = new UILabel[3];
			box.input_Array = new UIInput[3];
			box.checkboxGO = new GameObject[4];
			for (int i = 0; i < 3; i++)
			{
				box.label_Array[i] = Child(p, "Label" + i, typeof(UILabel)).GetComponent<UILabel>();
				box.input_Array[i] = Child(p, "Input" + i, typeof(UIInput)).GetComponent<UIInput>();
			}
			for (int i = 0; i < 4; i++)
			{
				box.checkboxGO[i] = Child(p, "Head" + i, typeof(UICheckbox));
				UICheckbox c = box.checkboxGO[i].GetComponent<UICheckbox>();
				c.radioButtonRoot = p.transform;
				c.eventReceiver = p;
			}
		}
		Wire(Prefab("Prefabs/UI/UI_FeedBack").AddComponent<UI_FeedBack>());
	}

	/// <summary>The in-game option panel (Panel_Option) with its sliders, four control boxes and two language boxes; changeGO is the panel.</summary>
	public static NetWorkOptionController OptionPanel()
	{
		GameObject panel = new GameObject("Panel_Option");
		panel.SetActive(false);
		NetWorkOptionController option = panel.AddComponent<NetWorkOptionController>();
		option.m_slider_effect = Child(panel, "Sound", typeof(UISlider));
		option.m_slider_music = Child(panel, "Music", typeof(UISlider));
		option.m_ControlCheck = new GameObject[4];
		for (int i = 0; i < 4; i++) option.m_ControlCheck[i] = Child(panel, "Control" + i, typeof(UICheckbox));
		option.m_isShowNewPlayerMention = new GameObject[] { Child(panel, "English", typeof(UICheckbox)), Child(panel, "Chinese", typeof(UICheckbox)) };
		option.changeGO = panel;
		Child(panel, "Label_Title", typeof(UILabel));
		Wire(option);
		panel.SetActive(true);
		return option;
	}
}
