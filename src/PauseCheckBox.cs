/*
 * Ties a checkbox to one chat or sound setting in UserDataController, chosen by the type field. A
 * click flips the stored setting. For the three chat types, Update then copies the stored state
 * back into the checkbox every frame, so the box shows the saved value rather than its own toggle.
 * The sound box is instead synced once in Start and again after each click in SoundSetting.
 */
using UnityEngine;

public class PauseCheckBox : MonoBehaviour
{
    /// <summary>
    /// Nil matches no case, so a box left at Nil neither changes nor reflects any setting.
    /// </summary>
    public enum cbType
    {
        Nil,
        SystemMsgSwitchCheckbox,
        SendToTeamCheckbox,
        ReceiveCheckbox,
        NoSoundCheckbox
    }


    public cbType type;

    public UICheckbox checkBox;

    void OnClick()
    {
        switch (type)
        {
            case cbType.ReceiveCheckbox:
                UserDataController.SwitchChatMessageReceiveType();
                break;
            case cbType.SendToTeamCheckbox:
                UserDataController.SwitchChatMessageSendType();
                break;
            case cbType.SystemMsgSwitchCheckbox:
                UserDataController.SwitchSystemMessageInChat();
                break;
            case cbType.NoSoundCheckbox:
                SoundSetting();
                break;
        }
    }
	// Use this for initialization
	void Start () 
    {
        // Overrides any checkBox assigned in the inspector with the component on this same object.
        checkBox = transform.GetComponent<UICheckbox>();
        switch (type)
        {
            case cbType.ReceiveCheckbox:
                break;

            case cbType.SendToTeamCheckbox:
                break;

            case cbType.SystemMsgSwitchCheckbox:
                break;

            case cbType.NoSoundCheckbox:
                if (UserDataController.IsSoundEffectEnabled())
                {
                    checkBox.isChecked = true;
                }
                else
                    checkBox.isChecked = false;
                break;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        switch (type)
        {
            case cbType.ReceiveCheckbox:
                // Checked means team-only for both chat directions, but means closed for system
                // messages, so what a tick stands for depends on the type.
                if (UserDataController.GetChatMessageReceiveType() == MsgType.TeamOnly)
                    checkBox.isChecked = true;
                else
                    checkBox.isChecked = false;
                break;

            case cbType.SendToTeamCheckbox:
                if (UserDataController.GetChatMessageSendType() == MsgType.TeamOnly)
                    checkBox.isChecked = true;
                else
                    checkBox.isChecked = false;
                break;

            case cbType.SystemMsgSwitchCheckbox:
                if (UserDataController.IsSystemMessageInChatClosed())
                    checkBox.isChecked = true;
                else
                    checkBox.isChecked = false;
                break;
        }	    
	}

    void SoundSetting()
    {
        UserDataController.SwitchSoundEffectSetting();
        if (UserDataController.IsSoundEffectEnabled())
        {
            checkBox.isChecked = true;

        }
        else
        {
            checkBox.isChecked = false;
        }
        // Raises the sound-setting event after the switch, so listeners see the new value.
        UIMenuDirector.mInstance.GenSoundSettingEvent();
    }
}
