/*
 * While enabled, writes a log line for each UIMenuDirector menu event. Handlers are attached in
 * OnEnable and detached in OnDisable, so a disabled or destroyed instance leaves no delegates on
 * the static events.
 */
using UnityEngine;

public class UIEventListenerDemo : MonoBehaviour 
{	
	void OnEnable () 
	{
		UIMenuDirector.OnGamePaused += OnGamePaused;
	 	UIMenuDirector.OnGameMenu += OnGameMenu;
	 	UIMenuDirector.OnGamePlay += OnGamePlay;
	 	UIMenuDirector.OnGameRestart += OnGameRestart;
	 	UIMenuDirector.OnGameResume += OnGameResume;
	 	UIMenuDirector.OnModSelect += OnModSelect;
	}
	
	void OnDisable ()
	{
		// Every handler attached in OnEnable is removed here. The events are static, so a leftover
		// subscription would keep calling into this object after it is gone.
		UIMenuDirector.OnGamePaused -= OnGamePaused;
	 	UIMenuDirector.OnGameMenu -= OnGameMenu;
	 	UIMenuDirector.OnGamePlay -= OnGamePlay;
	 	UIMenuDirector.OnGameRestart -= OnGameRestart;
	 	UIMenuDirector.OnGameResume -= OnGameResume;
		UIMenuDirector.OnModSelect -= OnModSelect;
	}
	
	private void OnGamePaused()
	{
		Debug.Log("Receive a game pause event.");
	}
	
	private void OnGameMenu()
	{
		Debug.Log("Receive a game menu event.");
	}
	
	private void OnGamePlay()
	{
		Debug.Log("Receive a Play event.");
	}
	
	private void OnGameResume()
	{
		Debug.Log("Receive a Resume event.");
	}
	
	private void OnGameRestart()
	{
		Debug.Log("Receive a game Restart event.");
	}
	
	/// <summary>
	/// The scene tag argument is not used; only the event's arrival is logged.
	/// </summary>
	private void OnModSelect(UIMenuDirector.SceneModTag sTag)
	{
		Debug.Log("Receive a game Mod Select event.");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
