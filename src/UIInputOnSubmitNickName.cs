/*
 * Cleans a nickname submitted from the label, saves it through GrowthManagerKit, and on the next
 * Update refreshes the label from GrowthManagerKit.GetMyNickName.
 */
using UnityEngine;
using System;

public class UIInputOnSubmitNickName : MonoBehaviour 
{
    public UILabel NickNameLabel;

    /// <summary>
    /// Set by OnSubmit and cleared by Update, so the label is reloaded once, one frame after each
    /// submit.
    /// </summary>
    bool canChangeNickName = false;

    // Use this for initialization
    void Start () 
    {
	    NickNameLabel.text = GrowthManagerKit.GetMyNickName();
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if (canChangeNickName)
	    {
	        canChangeNickName = false;
	        NickNameLabel.text = GrowthManagerKit.GetMyNickName();
	    }
	}

    void OnSubmit()
    {
        // For example, "a_b|c" becomes "a-bc" before word filtering.
        NickNameLabel.text = StringFix(NickNameLabel.text);
        // Without a WordFilter instance, the text is saved unfiltered.
        if (WordFilter.mInstance != null) 
        {
            NickNameLabel.text = WordFilter.mInstance.FilterString(NickNameLabel.text);
        }
        GrowthManagerKit.SetMyNickName(NickNameLabel.text);
        canChangeNickName = true;
    }

    private string StringFix(string str)
    {
        str = str.Replace("_", "-");
        str = str.Replace("|", string.Empty);
        return str;
    }
}
