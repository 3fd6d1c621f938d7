// Stand-in for Prime31's Facebook plug-in (a sign-in service, not rebuilt): login opens a local session at once, posts go to the outbox folder.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Prime31;

/// <summary>Prime31's Facebook demo screen; only its screenshot file name is used.</summary>
public static class FacebookGUIManager
{
    /// <summary>File name (under persistentDataPath) of the screenshot that is shared.</summary>
    public static string screenshotFilename = "someScreenshot.png";
}

namespace Prime31
{
    public static class FacebookManager
    {
#pragma warning disable 67 // failures and dialogs never happen here
        public static event Action sessionOpenedEvent;
        public static event Action reauthorizationSucceededEvent;
        public static event Action<P31Error> loginFailedEvent;
        public static event Action<P31Error> dialogFailedEvent;
        public static event Action<P31Error> graphRequestFailedEvent;
        public static event Action<P31Error> reauthorizationFailedEvent;
        public static event Action<P31Error> shareDialogFailedEvent;
        public static event Action<string> dialogCompletedWithUrlEvent;
        public static event Action<object> graphRequestCompletedEvent;
        public static event Action<bool> facebookComposerCompletedEvent;
        public static event Action<Dictionary<string, object>> shareDialogSucceededEvent;
#pragma warning restore 67

        internal static void RaiseSessionOpened()
        {
            if (sessionOpenedEvent != null) sessionOpenedEvent();
        }
    }

    public static class FacebookBinding
    {
        static bool sessionOpen;
        static List<object> permissions = new List<object>();

        /// <summary>A session opened earlier is reopened (sessionOpenedEvent), as the SDK does with a cached login.</summary>
        public static void init()
        {
            if (sessionOpen) FacebookManager.RaiseSessionOpened();
        }

        public static bool isSessionValid()
        {
            return sessionOpen;
        }

        /// <summary>Opens the session at once with these permissions, without credentials, then sessionOpenedEvent.</summary>
        public static void loginWithReadPermissions(string[] perms)
        {
            sessionOpen = true;
            permissions = new List<object>(perms ?? new string[0]);
            Debug.Log("Facebook: session opened with " + string.Join(",", perms ?? new string[0]));
            FacebookManager.RaiseSessionOpened();
        }

        /// <summary>The session's permissions: a List&lt;object&gt; of names.</summary>
        public static object getSessionPermissions()
        {
            return new List<object>(permissions);
        }

        /// <summary>No system composer on this device.</summary>
        public static bool canUserUseFacebookComposer()
        {
            return false;
        }
    }

    public class Facebook
    {
        public static readonly Facebook instance = new Facebook();

        /// <summary>
        /// Writes the image to outbox/facebook-N.png and the post (text and image path) to outbox/facebook-N.txt,
        /// then calls completionHandler(null, {"id": "facebook-N"}); without a session it calls it with an error.
        /// </summary>
        public void postImage(byte[] image, string message, Action<string, object> completionHandler)
        {
            if (!FacebookBinding.isSessionValid())
            {
                if (completionHandler != null) completionHandler("Facebook: no open session", null);
                return;
            }
            string name = SocialOutbox.NextName("facebook");
            string imagePath = Path.Combine(SocialOutbox.Folder, name + ".png");
            File.WriteAllBytes(imagePath, image ?? new byte[0]);
            SocialOutbox.Write(name, message, imagePath);
            Dictionary<string, object> result = new Dictionary<string, object>();
            result["id"] = name;
            if (completionHandler != null) completionHandler(null, result);
        }
    }

    /// <summary>The folder Facebook and Twitter posts are written to: persistentDataPath/outbox.</summary>
    internal static class SocialOutbox
    {
        public static string Folder
        {
            get
            {
                string folder = Path.Combine(Application.persistentDataPath, "outbox");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>"service-N" with the first N (from 1) that has no post yet.</summary>
        public static string NextName(string service)
        {
            int n = 1;
            while (File.Exists(Path.Combine(Folder, service + "-" + n + ".txt"))) n++;
            return service + "-" + n;
        }

        /// <summary>Writes NAME.txt: "text: ..." and "image: ..." lines.</summary>
        public static void Write(string name, string text, string imagePath)
        {
            string file = Path.Combine(Folder, name + ".txt");
            File.WriteAllText(file, "text: " + text + "\nimage: " + imagePath + "\n");
            Debug.Log("Posted " + file);
        }
    }
}
