/*
 * Menu copy of the nickname binding: the UILabel starts with the stored nickname, and each frame
 * it is saved back with every '_' removed.
 */
using UnityEngine;

public class NickNameInputSynInMenu : MonoBehaviour {

	// Use this for initialization
    private UILabel myLabel;
	void Start () {
        myLabel = gameObject.GetComponent<UILabel>();
        myLabel.text = UserDataController.GetMyNickName();
	}
	
	// Update is called once per frame
	void Update () {
        // PlayerInfo lines use '_' as a separator, so a nickname holding one would be rejected on
        // parsing.
        string[] parts = myLabel.text.Split('_');
        if (parts.Length > 0)
        {
            myLabel.text = string.Empty;
            for (int i = 0; i < parts.Length; i++)
            {
                myLabel.text += parts[i];
            }
        }
        UserDataController.SetMyNickName(myLabel.text);
	}
}
