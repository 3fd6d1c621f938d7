/*
 * Keeps a UILabel in step with the room name: Start fills it from UserDataController, and each
 * frame the text loses every '_' and is reconciled with GrowthManagerKit's stored name.
 */
using UnityEngine;

public class RoomNameInputSynInMenu : MonoBehaviour {

	// Use this for initialization
    private UILabel myLabel;
	void Start () {
        myLabel = gameObject.GetComponent<UILabel>();
        myLabel.text = UserDataController.GetMyRoomName();
	}
	
	// Update is called once per frame
	void Update () {
        string[] parts = myLabel.text.Split('_');
        if (parts.Length > 0)
        {
            myLabel.text = string.Empty;
            for (int i = 0; i < parts.Length; i++)
            {
                myLabel.text += parts[i];
            }
        }
        // An empty or unchanged label is reset to the stored name, so clearing it brings back the
        // saved one; a new name is saved, then read back.
        if (myLabel.text != string.Empty)
        {
            if (myLabel.text != GrowthManagerKit.GetMyRoomName())
            {
                GrowthManagerKit.SetMyRoomName(myLabel.text);//这里来保存设置的房间名.
                myLabel.text = GrowthManagerKit.GetMyRoomName();
            }
            else
            {
                myLabel.text = GrowthManagerKit.GetMyRoomName();
            }
        }
        else
        {
            myLabel.text = GrowthManagerKit.GetMyRoomName();
        }
	}
}
