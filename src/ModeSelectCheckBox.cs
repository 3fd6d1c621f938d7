/*
 * Clicking selects this box's mode on the director; each frame the checkbox is checked only while
 * that mode is the director's current one.
 */
using UnityEngine;

public class ModeSelectCheckBox : MonoBehaviour {
	public GrowthGameModeTag mModeTag;
	
	void OnClick () 
	{
		MultiplayerSelectDirector.mInstance.SwitchToMode(mModeTag);
	}
	
	void Start () 
	{
	}
	void Update () 
	{
		if(MultiplayerSelectDirector.mInstance.curModeSet == mModeTag)
		{
			transform.GetComponent<UICheckbox>().isChecked = true;
		}
		else
		{
			transform.GetComponent<UICheckbox>().isChecked = false;
		}
	}
}
