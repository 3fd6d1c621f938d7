using UnityEngine;

public class UnloadResource : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDestroy()
	{
		Object[] cAudioClips= Resources.FindObjectsOfTypeAll(typeof(AudioClip)); 
		foreach(Object o in cAudioClips)
		{
			Resources.UnloadAsset(o);
		}
		
                cAudioClips= Resources.FindObjectsOfTypeAll(typeof(Mesh)); 
                foreach(Object o in cAudioClips)
                {
                        ((Mesh)o).Clear();
                        Resources.UnloadAsset(o);
                }
                cAudioClips= Resources.FindObjectsOfTypeAll(typeof(AnimationClip));
                foreach(Object o in cAudioClips)
                {
                        Resources.UnloadAsset(o);
                }
        }
}
