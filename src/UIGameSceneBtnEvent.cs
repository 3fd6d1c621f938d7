/*
 * Forwards an NGUI click to UIGameSceneDirector. The button name chosen in the inspector decides
 * whether the medkit or the armor purchase runs, and Nil does nothing.
 */
using UnityEngine;

public class UIGameSceneBtnEvent : MonoBehaviour {

    public enum ButtonName
    {
		Nil = 0,			
		MediKit,
        AddArmor,		
	} ;
	public ButtonName buttonName = ButtonName.Nil;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnClick()
	{                
		switch(buttonName)
		{						
			case ButtonName.MediKit :
                // Relies on the director's static instance, which the director sets in its Awake.
                UIGameSceneDirector.mInstance.MediKitBtnPressed();
				break;
			
			case ButtonName.AddArmor :
                UIGameSceneDirector.mInstance.AddArmorBtnPressed();
				break;
								
			default :						
				break;
		}		
	}
}
