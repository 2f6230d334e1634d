/*
 * Makes sure the SPFacebook singleton is initialised, without logging in, then calls the success
 * callback. If init is already done the callback runs inside the constructor; otherwise it waits
 * for the init event and checks the state again.
 */
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.Events;

namespace IxroMex.BackEnd
{
    public class FacebookNonAuthAction
    {
        public UnityAction actionCallback;
        public UnityAction failureCallback;

        public FacebookNonAuthAction(UnityAction callback, UnityAction failure)
        {
            actionCallback = callback;
            failureCallback = failure;

            if (Singleton<SPFacebook>.Instance.IsInited)
            {
                actionCallback.Invoke();
            }
            else
            {
                SPFacebook.OnInitCompleteAction += OnFacebookInited;
                Singleton<SPFacebook>.Instance.Init();
            }
        }

        void OnFacebookInited()
        {
            // Unsubscribing first keeps a later init event from calling into this instance again.
            SPFacebook.OnInitCompleteAction -= OnFacebookInited;
            if (Singleton<SPFacebook>.Instance.IsInited)
            {
                actionCallback.Invoke();
            }
            else
            {
                // Init finished but the plugin still reports not inited.
                failureCallback.Invoke();
            }
        }
    }
}
