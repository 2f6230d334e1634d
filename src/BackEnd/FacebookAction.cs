/*
 * Gets a Facebook user id and access token through the SPFacebook singleton, doing initialisation
 * and login only when they are still needed. The constructor either goes straight to Login or
 * subscribes to the init event first; Login either reports at once or subscribes to the auth
 * event. Each event handler unsubscribes itself before continuing, and the login state read
 * afterwards decides which callback runs.
 */
using SA.Common.Pattern;
using UnityEngine.Events;

namespace IxroMex.BackEnd
{
    public class FacebookAction
    {
        public UnityAction<string, string> actionCallback;
        public UnityAction<string> failureCallback;

        public FacebookAction(UnityAction<string, string> callback, UnityAction<string> failure)
        {
            actionCallback = callback;
            failureCallback = failure;

            if (Singleton<SPFacebook>.Instance.IsInited)
            {
                Login();
            }
            else
            {
                SPFacebook.OnInitCompleteAction += OnFacebookInited;
                Singleton<SPFacebook>.Instance.Init();
            }
        }

        void OnFacebookInited()
        {
            SPFacebook.OnInitCompleteAction -= OnFacebookInited;
            Login();
        }

        void Login()
        {
            if (Singleton<SPFacebook>.Instance.IsLoggedIn)
            {
                // Null marks this direct call, so the handler knows there is no auth subscription
                // to remove.
                OnAuthCompleteAction(null);
            }
            else
            {
                SPFacebook.OnAuthCompleteAction += OnAuthCompleteAction;
                Singleton<SPFacebook>.Instance.Login();
            }
        }

        void OnAuthCompleteAction(FB_Result result)
        {
            if (result != null)
            {
                SPFacebook.OnAuthCompleteAction -= OnAuthCompleteAction;
            }

            if (Singleton<SPFacebook>.Instance.IsLoggedIn)
            {
                Singleton<SPFacebook>.Instance.LoadUserData();
                // The callback runs right after LoadUserData is called, with the id and token read
                // from the singleton.
                actionCallback.Invoke(Singleton<SPFacebook>.Instance.UserId, Singleton<SPFacebook>.Instance.AccessToken);
            }
            else
            {
                // Only reached through the auth event, so result is non-null here and its Error
                // text is passed on.
                failureCallback.Invoke(result.Error);
            }
        }
    }
}
