/*
 * Gets a Facebook user id and token string straight from the Facebook Unity SDK. The constructor
 * initialises the SDK when needed; OnFacebookInit then logs out any current session and asks for
 * read permissions, so a login prompt follows every time. The login state after the callback
 * decides whether the token or the error is reported.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Facebook.Unity;

namespace IxroMex.BackEnd
{
    public class FacebookAction_SDK
    {
        public UnityAction<string, string> actionCallback;
        public UnityAction<string> failureCallback;

        public FacebookAction_SDK(UnityAction<string, string> callback, UnityAction<string> failure)
        {
            actionCallback = callback;
            failureCallback = failure;

            if (!FB.IsInitialized)
            {
                Debug.Log("Initializing Facebook...");
                FB.Init(OnFacebookInit);
            }
            else
            {
                FB.ActivateApp();
                OnFacebookInit();
            }
        }

        void OnFacebookInit()
        {
            // If initialisation failed, only a warning is logged and neither callback runs.
            if (!FB.IsInitialized)
            {
                Debug.LogWarning("Facebook is not properly initialized");
                return;
            }

            FB.ActivateApp();
            // Logging out first means a cached session is never reused; the user logs in again
            // each time.
            FB.LogOut();

            Debug.Log("Logging Into Facebook...");
            List<string> perms = new List<string>(){"public_profile", "email", "user_friends"};
            FB.LogInWithReadPermissions(perms, OnFBAuthCallback);
        }

        void OnFBAuthCallback(ILoginResult result)
        {
            Debug.Log("OnFBAuthCallback: " + (result == null ? "null" : result.RawResult));
            if (FB.IsLoggedIn)
            {
                var token = AccessToken.CurrentAccessToken;
                actionCallback.Invoke(token.UserId, token.TokenString);
            }
            else
            {
                // failureCallback may be null and is checked; actionCallback is invoked without a
                // check.
                if (failureCallback != null)
                    failureCallback.Invoke(result.Error);
            }
        }
    }
}
