/*
 * Connects the profile screen's Twitter button to the Prime31 Twitter plugin so the user can tweet
 * text from UIProfileDirector with the saved screenshot attached. Handlers are subscribed in
 * OnEnable and removed in OnDisable. A logged-in user goes straight to the tweet composer, and
 * anyone else sees the login dialog first, after which loginSucceeded opens the composer after a
 * short delay. A completed sheet is reported to the director only on success.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class ProfileTwitterBtnEvent : MonoBehaviour {

	/// <summary>
	/// Computed once in Start from sheet support and canUserTweet, so any value set in the
	/// inspector is overwritten.
	/// </summary>
	public bool canUseTweetSheet;
	
	void OnEnable(){
		UIProfileDirector.OnTwitter += OnTwitter;
		TwitterManager.loginSucceededEvent += loginSucceeded;
		TwitterManager.loginFailedEvent += loginFailed;
		
		TwitterManager.requestDidFinishEvent += requestDidFinishEvent;
		TwitterManager.requestDidFailEvent += requestDidFailEvent;
		TwitterManager.tweetSheetCompletedEvent += tweetSheetCompletedEvent;
	}
	
	
	void OnDisable(){
		UIProfileDirector.OnTwitter -= OnTwitter;
		TwitterManager.loginSucceededEvent -= loginSucceeded;
		TwitterManager.loginFailedEvent -= loginFailed;
		
		TwitterManager.requestDidFinishEvent -= requestDidFinishEvent;
		TwitterManager.requestDidFailEvent -= requestDidFailEvent;
		TwitterManager.tweetSheetCompletedEvent -= tweetSheetCompletedEvent;
			
	}
	
	
	
	
	
	void Start(){
		canUseTweetSheet = TwitterBinding.isTweetSheetSupported() && TwitterBinding.canUserTweet();
		
		TwitterBinding.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
	
	}
	
	/// <summary>
	/// Only logs the error or the result and never notifies the director.
	/// </summary>
	void completionHandler(string error, object result){
		Debug.Log("completionHandler tw");
		if(error != null)
        {
            Debug.LogError(error);
        }
        else
        {
            Utils.logObject(result);
        }
		
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// There are three outcomes. Logged in with sheet support opens the composer, logged in without
	/// it does nothing, and not logged in shows the login dialog so that loginSucceeded can
	/// continue the flow.
	/// </summary>
	void OnTwitter(){
		Debug.Log ("OnTwitter");
		bool loginState = TwitterBinding.isLoggedIn();
		if(loginState){
			if(canUseTweetSheet)
			{
				// The file's existence is not checked here. The path is handed to the composer as
				// it is.
				string path = Application.persistentDataPath + "/" + FacebookGUIManager.screenshotFilename;
				
				TwitterBinding.showTweetComposer(UIProfileDirector.mInstance.twitterTextStr, path);
				
			}
			
		}else{
			Debug.Log("showLoginDialog");
			TwitterBinding.showLoginDialog();
		}
	}
	
	
	/// <summary>
	/// Runs as a coroutine, so it needs this component's GameObject to stay active for the delay to
	/// finish.
	/// </summary>
	IEnumerator ShowTweetComposer( float seconds )
    {
		yield return new WaitForSeconds( seconds );
		string pathToImage = Application.persistentDataPath + "/" + FacebookGUIManager.screenshotFilename;
		TwitterBinding.showTweetComposer( UIProfileDirector.mInstance.twitterTextStr, pathToImage);
    }
	
	void loginSucceeded( string username )
	{
	    Debug.Log ( "Successfully logged in to Twitter: " + username );
		if(canUseTweetSheet)
	    {
			// wait for 0.5 seconds to allow the tweetSheet time to reappear after we login.
			StartCoroutine( ShowTweetComposer( .5f ) );
	    }	   

		
	}
	
	
	void loginFailed( string error )
	{
	    Debug.Log ("Twitter login failed: " + error );
	}
	
	
	
	
	void requestDidFailEvent( string error )
	{
	    Debug.Log( "requestDidFailEvent: " + error );
	}
	
	
	void requestDidFinishEvent( object result )
	{
		if(result != null)
	   		Prime31.Utils.logObject( result );
	}
	
	
	/// <summary>
	/// Reports a share success only when didSucceed is true; a cancelled sheet does not count.
	/// </summary>
	void tweetSheetCompletedEvent( bool didSucceed )
	{
		if(didSucceed)
			UIProfileDirector.mInstance.ShareSuccessTwitter();
	}
	
	
	
	
	
	
}
