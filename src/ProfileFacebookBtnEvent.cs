/*
 * Connects the profile screen's Facebook button to the Prime31 Facebook plugin so the user can
 * post a saved screenshot with text supplied by UIProfileDirector. OnEnable subscribes to
 * UIProfileDirector.OnFacebook and to FacebookManager's events, and OnDisable removes the same
 * handlers. If the session is valid when the button fires, the screenshot is read from the
 * persistent data path and posted right away. Otherwise an email-only login starts and isInit is
 * cleared, so the next session-opened event posts the screenshot once. A successful post is
 * reported back to the director, while the other SDK callbacks only log.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Prime31;

public class ProfileFacebookBtnEvent : MonoBehaviour {
	
	public static string screenshotFilename = "someScreenshot.png";
	string _userId;
	bool _canUserUseFacebookComposer;
	/// <summary>
	/// Both flags are set from the session's permission list by the lambdas added in Start, on
	/// session open and after a successful reauthorization.
	/// </summary>
	bool _hasPublishPermission;
	bool _hasPublishActions;
	
	/// <summary>
	/// Gates posting in sessionOpenedEvent. It is true after Start and false only while a login
	/// started by OnFacebook is pending.
	/// </summary>
	private bool isInit = false;

    /// <summary>
    /// Shared callback for postImage. When error is non-null it only logs, and the director is not
    /// told of any success. Otherwise it logs the result and calls ShareSuccessFacebook.
    /// </summary>
    void completionHandler(string error, object result)
    {
        if (error != null)
        {
            Debug.LogError(error);
        }
        else
        {
            Prime31.Utils.logObject(result);
            UIProfileDirector.mInstance.ShareSuccessFacebook();
        }
        
    }
		
	/// <summary>
	/// Each += here has a matching -= in OnDisable, so a disabled component gets neither button nor
	/// SDK callbacks. Keep both lists in step when events are added.
	/// </summary>
	void OnEnable(){
		UIProfileDirector.OnFacebook += OnFacebook;
		
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;
		FacebookManager.dialogCompletedWithUrlEvent += dialogCompletedWithUrlEvent;
		FacebookManager.dialogFailedEvent += dialogFailedEvent;
		FacebookManager.graphRequestCompletedEvent += graphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent += facebookCustomRequestFailed;
		FacebookManager.facebookComposerCompletedEvent += facebookComposerCompletedEvent;
		FacebookManager.reauthorizationFailedEvent += reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
		FacebookManager.shareDialogFailedEvent += shareDialogFailedEvent;
		FacebookManager.shareDialogSucceededEvent += shareDialogSucceededEvent;
	}
	
	void OnDisable(){
		UIProfileDirector.OnFacebook -= OnFacebook;
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
		FacebookManager.dialogCompletedWithUrlEvent -= dialogCompletedWithUrlEvent;
		FacebookManager.dialogFailedEvent -= dialogFailedEvent;
		FacebookManager.graphRequestCompletedEvent -= graphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent -= facebookCustomRequestFailed;
		FacebookManager.facebookComposerCompletedEvent -= facebookComposerCompletedEvent;
		FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;
		FacebookManager.shareDialogFailedEvent -= shareDialogFailedEvent;
		FacebookManager.shareDialogSucceededEvent -= shareDialogSucceededEvent;
	}

	/// <summary>
	/// These lambdas are added on top of the named handlers from OnEnable, so one session-opened
	/// event runs both. They are not removed in OnDisable.
	/// </summary>
	void Start(){
		FacebookManager.graphRequestCompletedEvent += ( result) =>
		{
		    Utils.logObject( result );
		};
		
		FacebookManager.sessionOpenedEvent += () => 
		{
		    // The permissions result is cast to List<object>, and Contains matches the exact
		    // permission string.
		    _hasPublishPermission = ((List<object>)FacebookBinding.getSessionPermissions()).Contains( "publish_stream" );
			_hasPublishActions = ((List<object>)FacebookBinding.getSessionPermissions()).Contains( "publish_actions" );
		};
		
		FacebookManager.reauthorizationSucceededEvent += ()=>
		{
		    _hasPublishPermission = ((List<object>)FacebookBinding.getSessionPermissions()).Contains( "publish_stream" );
		    _hasPublishActions = ((List<object>)FacebookBinding.getSessionPermissions()).Contains( "publish_actions" );
			
		};
		
		// Read once here and not refreshed later.
		_canUserUseFacebookComposer = FacebookBinding.canUserUseFacebookComposer();
			
		
		// Set before init so that a session opened during startup, rather than by the button, does
		// not trigger a post.
		isInit = true;
		FacebookBinding.init();
	}
	
	
	void Update () {
		
	}
	
	void OnFacebook(){
		bool isSessionValid = FacebookBinding.isSessionValid();
		if(isSessionValid){
			
			string path = Application.persistentDataPath + "/" + FacebookGUIManager.screenshotFilename;
			
			// A missing screenshot logs an error and returns without posting and without starting
			// a login.
			if (!File.Exists(path))
	        {
	            Debug.LogError("there is no screenshot avaialable at path: " + path);
	            return;
	        }
	
	       	byte[] fileBytes = File.ReadAllBytes(path);
			
	        Facebook.instance.postImage(fileBytes, UIProfileDirector.mInstance.facebookTextStr , completionHandler);
			
		}else{
			// Clearing isInit before the login makes sessionOpenedEvent perform the post once the
			// session opens.
			isInit = false;
			string[] readPermissions = new string[] { "email"};
			FacebookBinding.loginWithReadPermissions(readPermissions);
		}
		
	}
	
	
	
	/// <summary>
	/// isInit is set back to true before the file check, so a missing screenshot still uses up the
	/// pending post, and later session events will not retry it.
	/// </summary>
	void sessionOpenedEvent(){
		if(!isInit){
			isInit = true;
			string path = Application.persistentDataPath + "/" + FacebookGUIManager.screenshotFilename;
			if (!File.Exists(path))
	        {
	            Debug.LogError("there is no screenshot avaialable at path: " + path);
	            return;
	        }
			
			byte[] fileBytes = File.ReadAllBytes(path);
	        
	        Facebook.instance.postImage(fileBytes, UIProfileDirector.mInstance.facebookTextStr , completionHandler);
		}
        
	}
	
	/// <summary>
	/// This handler and all those below it only write to the log and change no state.
	/// </summary>
	void loginFailedEvent( P31Error error )
	{
	    Debug.Log( "Facebook login failed: " + error );
	}
	
	void dialogCompletedWithUrlEvent( string url )
	{
	    Debug.Log( "dialogCompletedWithUrlEvent: " + url );
	}

	void dialogFailedEvent( P31Error error )
	{
	    Debug.Log( "dialogFailedEvent: " + error );
	}
	
	void facebokDialogCompleted()
	{
	    Debug.Log( "facebokDialogCompleted" );
	}
	
	void graphRequestCompletedEvent( object obj )
	{
	    Debug.Log ("graphRequestCompletedEvent");
	    Prime31.Utils.logObject( obj );
	}
	
	void facebookCustomRequestFailed( P31Error error )
	{
	    Debug.Log ( "facebookCustomRequestFailed failed: " + error );
	}
	
	void facebookComposerCompletedEvent( bool didSucceed )
	{
	    Debug.Log ("facebookComposerCompletedEvent did succeed: " + didSucceed );
	}
	
	void reauthorizationSucceededEvent()
	{
	    Debug.Log ("reauthorizationSucceededEvent");
	}
	
	
	void reauthorizationFailedEvent( P31Error error )
	{
	    Debug.Log ("reauthorizationFailedEvent: " + error );
	}
	
	void shareDialogFailedEvent( P31Error error )
	{
	    Debug.Log ("shareDialogFailedEvent: " + error );
	}
	
	
	void shareDialogSucceededEvent( Dictionary<string,object> dict )
	{
	    Debug.Log ("shareDialogSucceededEvent");
	    Prime31.Utils.logObject( dict );
	}
	
}
