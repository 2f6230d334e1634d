/*
 * Gets a Twitter user id, access token and token secret through the SPTwitter singleton in three
 * event-driven steps: init, authentication if needed, then loading user data. Each handler removes
 * itself from its event before going on, and a failed step passes result.data to the failure
 * callback. With cleanSession true, an existing session is logged out after init so the user must
 * authenticate again.
 */
using UnityEngine;
using UnityEngine.Events;
using SA.Common.Pattern;

namespace IxroMex.BackEnd
{
	public class TwitterAction
	{
		public UnityAction<string, string, string> actionCallback;
		public UnityAction<string> failureCallback;

		private bool forceLogout;

		public TwitterAction(bool cleanSession, UnityAction<string, string, string> callback, UnityAction<string> failure)
		{
			forceLogout = cleanSession;
			actionCallback = callback;
			failureCallback = failure;

			// Subscribing before Init means the init result reaches this handler even if it is
			// raised during the call.
			Singleton<SPTwitter>.Instance.OnTwitterInitedAction += OnTwitterInited;
			Singleton<SPTwitter>.Instance.Init();
		}

		// --------------------------------------
		// TW+ Events
		// --------------------------------------
		void OnTwitterInited (TWResult result) 
		{
			Singleton<SPTwitter>.Instance.OnTwitterInitedAction -= OnTwitterInited;
			
			if(result.IsSucceeded) {
				if (forceLogout && Singleton<SPTwitter>.Instance.IsAuthed) {
					Singleton<SPTwitter>.Instance.LogOut();
				}
				if (Singleton<SPTwitter>.Instance.IsAuthed) {
					// Null marks the direct call: the handler treats it as success and has no
					// subscription to remove.
					OnAuthCompleteAction(null);
				} else {
					Singleton<SPTwitter>.Instance.OnAuthCompleteAction += OnAuthCompleteAction;
					Singleton<SPTwitter>.Instance.AuthenticateUser();
				}
			} else {
				failureCallback.Invoke(result.data);
			}
		}

		void OnAuthCompleteAction (TWResult result)  {
			Debug.Log("TwitterAction - OnAuthCompleteAction: " + (result != null ? result.data : "null"));
			
			// A null result counts as success, since it only comes from the already-authenticated
			// path.
			bool isSuccess = result == null || result.IsSucceeded;
			if (result != null)
			{
				Singleton<SPTwitter>.Instance.OnAuthCompleteAction -= OnAuthCompleteAction;
			}
			if(isSuccess) {
				Singleton<SPTwitter>.Instance.OnUserDataRequestCompleteAction += OnUserDataRequestCompleteAction;
				Singleton<SPTwitter>.Instance.LoadUserData();
			} else {
				failureCallback.Invoke(result.data);
			}
		}

		void OnUserDataRequestCompleteAction (TWResult result) {
			Debug.Log("TwitterAction - OnUserDataRequestCompleteAction: " + result.data);
			
			Singleton<SPTwitter>.Instance.OnUserDataRequestCompleteAction -= OnUserDataRequestCompleteAction;
			if(result.IsSucceeded) {
				// The id comes from SPTwitter's user info, while the token and secret are read
				// from the AndroidTwitterManager singleton.
				actionCallback.Invoke(Singleton<SPTwitter>.Instance.userInfo.id,
				                       Singleton<AndroidTwitterManager>.Instance.AccessToken,
				                       Singleton<AndroidTwitterManager>.Instance.AccessTokenSecret);
			} else {
				Debug.Log("TwitterAction: Error loading user info");
				failureCallback.Invoke(result.data);
			}
		}
	}
}
