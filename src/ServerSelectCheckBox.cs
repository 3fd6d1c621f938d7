/*
 * Server choice check box: a click asks the parent to switch to mServertag, and each frame the
 * tick mirrors whether the parent CNRConnectMenu's tCurServer equals that tag.
 */
using UnityEngine;

public class ServerSelectCheckBox : MonoBehaviour {

    public WWServerList mServertag;
    void OnClick()
    {
        transform.parent.SendMessage("SwitchToServer", mServertag, SendMessageOptions.DontRequireReceiver);
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (transform.parent.GetComponent<CNRConnectMenu>().tCurServer == mServertag)
        {
            transform.GetComponent<UICheckbox>().isChecked = true;
        }
        else
        {
            transform.GetComponent<UICheckbox>().isChecked = false;
        }
	}
}
