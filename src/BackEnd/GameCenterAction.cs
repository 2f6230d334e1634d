/*
 * Authenticates the local player through Unity's Social API and hands the platform player id to
 * the success callback, or the error text to the failure callback.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Events;

namespace IxroMex.BackEnd
{
	public class GameCenterAction
	{
		public UnityAction<string> actionCallback;
		public UnityAction<string> failureCallback;

		public GameCenterAction(UnityAction<string> callback, UnityAction<string> failure)
		{
			actionCallback = callback;
			failureCallback = failure;
			
			// Authentication starts in the constructor, so creating the object is enough to begin
			// it.
			Social.localUser.Authenticate (ProcessAuthentication);
		}

		void ProcessAuthentication(bool success, string error) 
		{
			if (success)
			{
				actionCallback.Invoke(Social.localUser.id);
			}
			else
			{
				failureCallback.Invoke(error);
			}
		}
	}
}
