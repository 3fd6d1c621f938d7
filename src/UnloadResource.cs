/*
 * When this object is destroyed, every loaded AudioClip, Mesh and AnimationClip that
 * Resources.FindObjectsOfTypeAll returns is unloaded.
 */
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
		Object[] assets= Resources.FindObjectsOfTypeAll(typeof(AudioClip)); 
		foreach(Object o in assets)
		{
			Resources.UnloadAsset(o);
		}
		
                // Meshes have their data cleared before being unloaded.
                assets= Resources.FindObjectsOfTypeAll(typeof(Mesh)); 
                foreach(Object o in assets)
                {
                        ((Mesh)o).Clear();
                        Resources.UnloadAsset(o);
                }
                assets= Resources.FindObjectsOfTypeAll(typeof(AnimationClip));
                foreach(Object o in assets)
                {
                        Resources.UnloadAsset(o);
                }
        }
}
