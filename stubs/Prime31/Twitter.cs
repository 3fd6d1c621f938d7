// Stand-in for Prime31's Twitter plug-in (a sign-in service, not rebuilt): login opens a local session at once, tweets go to the outbox folder.
using System;
using UnityEngine;

namespace Prime31
{
    public static class TwitterManager
    {
#pragma warning disable 67 // failures and API requests never happen here
        public static event Action<string> loginSucceededEvent;
        public static event Action<string> loginFailedEvent;
        public static event Action<string> requestDidFailEvent;
        public static event Action<object> requestDidFinishEvent;
        public static event Action<bool> tweetSheetCompletedEvent;
#pragma warning restore 67

        internal static void RaiseLoginSucceeded(string username)
        {
            if (loginSucceededEvent != null) loginSucceededEvent(username);
        }

        internal static void RaiseTweetSheetCompleted(bool didSucceed)
        {
            if (tweetSheetCompletedEvent != null) tweetSheetCompletedEvent(didSucceed);
        }
    }

    public static class TwitterBinding
    {
        const string Username = "player";
        static bool loggedIn;

        /// <summary>The key and secret are not used: there is no service to sign in to.</summary>
        public static void init(string consumerKey, string consumerSecret)
        {
        }

        public static bool isTweetSheetSupported()
        {
            return true;
        }

        public static bool canUserTweet()
        {
            return true;
        }

        public static bool isLoggedIn()
        {
            return loggedIn;
        }

        /// <summary>Logs in at once, without credentials, then loginSucceededEvent with the user name.</summary>
        public static void showLoginDialog()
        {
            loggedIn = true;
            Debug.Log("Twitter: logged in as " + Username);
            TwitterManager.RaiseLoginSucceeded(Username);
        }

        /// <summary>The player sends the tweet at once: outbox/twitter-N.txt (text and image path), then tweetSheetCompletedEvent(true).</summary>
        public static void showTweetComposer(string status, string pathToImage)
        {
            SocialOutbox.Write(SocialOutbox.NextName("twitter"), status, pathToImage);
            TwitterManager.RaiseTweetSheetCompleted(true);
        }
    }
}
