using UnityEngine;

public class CNRLobby : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Logs every frame; the second line takes the text after the first '(' of the rotation
		// string.
		Debug.Log(transform.rotation.ToString());
		Debug.Log(transform.rotation.ToString().Split(new char[]{'('})[1]);

	}
	
	void OnGUI()
	{
		if (GUILayout.Button("Local Server (6/10)"))
		{
			
		}
	}
}
