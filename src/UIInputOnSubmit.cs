/*
 * Handles submit from the chat input. A non-empty entry sends the shown label's text, with every
 * '|' removed, through UIMenuDirector. In both cases the chat text position is reset whenever the
 * director exists.
 */
using UnityEngine;

public class UIInputOnSubmit : MonoBehaviour
{
	public UILabel showLabel;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	private void OnSubmit(string str)
	{
		if(str == string.Empty)
		{
			Debug.Log("str == null");

			if (UIMenuDirector.mInstance != null)
			{
                UIMenuDirector.mInstance.ResetChatTextPosition();
            }
		}
		else
		{
			
			if (UIMenuDirector.mInstance != null)
			{				
				// Sends showLabel.text rather than the submitted str argument.
				UIMenuDirector.mInstance.GenSendMsgEvent(StringFix(showLabel.text));	
                UIMenuDirector.mInstance.ResetChatTextPosition();
			}
		}	
	}
	
	private string StringFix(string str)
	{
		str = str.Replace("|",string.Empty);
		return str;
	}
}
