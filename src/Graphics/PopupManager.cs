/*
 * Gives the rest of the game static entry points for toasts, a loading popup, error, message,
 * notification and confirm alerts, and login and rating prompts. Each static method finds the
 * single instance through GameManager.instance.popupManager and uses the openers and alert
 * adapters set on it. The alert methods therefore work only after Awake has fetched the adapters.
 * On each scene load the instance may offer a social login reminder or the rating box, based on
 * config probabilities and prefs.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

using Gamelogic.Extensions;

using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.UI;
using IxroMex.Utils;

using PaperPlaneTools;

namespace IxroMex.Graphics
{
	public class PopupManager : MonoBehaviour
	{
		[System.Serializable]
		public sealed class ItemIntroDialog
		{
			public ItemType itemType;
			public DogDialog dialog;
		}

		public GameObjectInitiator notificationInitiator;
		public ItemIntroDialog[] itemIntroDialogs;
		public PopupOpener loadingProgressOpener;
		public PopupOpener loginOpener;
		public PopupOpener loginReminderOpener;
		
		// Alert messages
		public GameObject infoAlertUI;
		public string errorIcon;
		public string messageIcon;
		public GameObject confirmAlertUI;
		public GameObject notificationAlertUI;

		private LoadingPopup progressPopup;
		private AlertOpener confirmAlertAdapter;
		private AlertOpener alertAdapter;
		private AlertOpener notificationAlertAdapter;

		/// <summary>
		/// Creates a new notification object on each call, so several toasts can exist at once.
		/// </summary>
		public static void ToastMessage(string message, string iconName = "Mail")
		{
			PopupManager popupManager = GameManager.instance.popupManager;
			TopNotifications notification = popupManager.notificationInitiator.CreateObject<TopNotifications>();
			notification.ShowMessageAlert(message, iconName);
		}

		/// <summary>
		/// Only one progress popup is tracked; opening another closes the previous one first.
		/// </summary>
		public static void ProgressPopup(string message, bool addEllipsis = true)
		{
			PopupManager popupManager = GameManager.instance.popupManager;
			DismissProgressPopup();
			popupManager.progressPopup = popupManager.loadingProgressOpener.OpenPopup<LoadingPopup>();

			if (addEllipsis)
			{
				// With addEllipsis, "Loading" is shown as "Loading...".
				popupManager.progressPopup.statusText.text = message + "...";
			}
			else
			{
				popupManager.progressPopup.statusText.text = message;
			}
		}

		public static void DismissProgressPopup()
		{
			PopupManager popupManager = GameManager.instance.popupManager;

			// Unity's object test also treats a destroyed popup as absent, so a popup closed
			// elsewhere is skipped here.
			if (popupManager.progressPopup)
			{
				popupManager.progressPopup.Close();
				popupManager.progressPopup = null;
			}
		}

		/// <summary>
		/// Example: "Store" gives "Store is not available at the moment. Please try again later".
		/// </summary>
		public static void ServiceErrorPoup(string serviceName)
		{
			ErrorPoup("Oops...", 
				serviceName + " is not available at the moment. Please try again later",
				"Dismiss");
		}

		public static void ErrorPoup(string title, string message, 
			string buttonLabel = "Dismiss", System.Action dismissCallback = null)
		{
			PopupManager popupManager = GameManager.instance.popupManager;

			// The icon is written onto the info adapter that MessagePoup also uses, so each of
			// these methods sets it before building its alert.
			popupManager.alertAdapter.iconName = popupManager.errorIcon;
		
			Alert alert = new Alert(title, message)
				.SetAdapter(popupManager.alertAdapter);

			if (dismissCallback != null)
			{
				// Error alerts use the neutral button, while MessagePoup uses the positive one.
				alert.SetNeutralButton(buttonLabel, dismissCallback);
			}
			else
			{
				alert.SetNeutralButton(buttonLabel);
			}

			alert.Show();
		}

		public static void MessagePoup(string title, string message, 
			string buttonLabel = "Dismiss", System.Action dismissCallback = null)
		{
			PopupManager popupManager = GameManager.instance.popupManager;
			
			popupManager.alertAdapter.iconName = popupManager.messageIcon;

			Alert alert = new Alert(title, message)
				.SetAdapter(popupManager.alertAdapter);

			if (dismissCallback != null)
			{
				alert.SetPositiveButton(buttonLabel, dismissCallback);
			}
			else
			{
				alert.SetPositiveButton(buttonLabel);
			}

			alert.Show();
		}

		/// <summary>
		/// The dismiss button is always added as the positive button. The action button is added as
		/// the neutral one only when actionCallback is given, so a label passed without a callback
		/// shows nothing.
		/// </summary>
		public static void NotificationPoup(string title, string message, string iconName, string imageUrl,
			string actionButton = null, System.Action actionCallback = null, 
			string dismissButton = "Dismiss", System.Action dismissCallback = null)
		{
			AlertOpener alertAdapter = GameManager.instance.popupManager.notificationAlertAdapter;
			// The icon and image are set on the notification adapter before the alert uses it,
			// replacing whatever the previous call left there.
			alertAdapter.iconName = iconName;
			alertAdapter.imageUrl = imageUrl;

			Alert alert = new Alert(title, message).SetAdapter(alertAdapter);

			if (dismissCallback != null)
			{
				alert.SetPositiveButton(dismissButton, dismissCallback);
			}
			else
			{
				alert.SetPositiveButton(dismissButton);
			}

			if (actionCallback != null)
			{
				alert.SetNeutralButton(actionButton, actionCallback);
			}

			alert.Show();
		}

		public static void ConfirmPopup(string title, string content,
			System.Action confirmCallback, System.Action dismissCallback = null,
			string confirmLabel = "OK", string cancelLabel = "Cancel")
		{
			// A confirm alert always has a positive button with confirmCallback; the negative
			// button is added with or without a callback.
			Alert alert = new Alert(title, content)
				.SetPositiveButton(confirmLabel, confirmCallback)
				.SetAdapter(GameManager.instance.popupManager.confirmAlertAdapter);

			if (dismissCallback != null)
			{
				alert.SetNegativeButton(cancelLabel, dismissCallback);
			}
			else
			{
				alert.SetNegativeButton(cancelLabel);
			}

			alert.Show();
		}

		public static void LoginPopup()
		{
			PopupManager popupManager = GameManager.instance.popupManager;
			popupManager.loginOpener.OpenPopup();
		}

		/// <summary>
		/// The adapters are fetched in Awake, which Unity runs before Start for objects loaded
		/// together, so static calls made from other objects' Start find them set.
		/// </summary>
		void Awake()
		{
			this.alertAdapter = this.infoAlertUI.GetComponent<AlertOpener>();
			this.confirmAlertAdapter = this.confirmAlertUI.GetComponent<AlertOpener>();
			this.notificationAlertAdapter = this.notificationAlertUI.GetComponent<AlertOpener>();
		}

		// Use this for initialization
		void Start()
		{
			SceneManager.sceneLoaded += OnSceneLoaded;
		}

		void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			// The login reminder is considered only outside PlayScene and MapScene, after
			// tutorials are finished, and while the profile has no social connection.
			if (scene.name != "PlayScene" &&
				scene.name != "MapScene" &&
				GameManager.instance.progressManager.FinishedTutorials &&
				!GameManager.instance.playerManager.playerProfile.IsSocialConnected)
			{
				// It opens when OneTimeBool returns false for the key or a roll with the
				// login_reminder probability (default 1) succeeds, and never while authentication
				// is in progress.
				if (!ExPlayerPrefs.OneTimeBool("SocialConnectReminder") ||
					GLRandom.Bool(GameManager.instance.baasManager.globalConfig.Get(GlobalConfig.VarName.login_reminder, 1f)))
				{
					if (!GameManager.instance.baasManager.IsAuthenticating)
					{
						loginReminderOpener.OpenPopup();
					}
				}
			}

			if (scene.name != "PlayScene")
			{
				if (GameManager.instance.playerManager.playerData.ExpLevel > 1)
				{
					// The rating box is tried for players above level 1. It opens when the
					// RatingReminder flag set on level-up is present, which GetBoolAndRemove also
					// clears, or when a roll with the rating_reminder probability (default 0.1)
					// succeeds.
					if (ExPlayerPrefs.GetBoolAndRemove("RatingReminder") ||
						GLRandom.Bool(GameManager.instance.baasManager.globalConfig.Get(GlobalConfig.VarName.rating_reminder, 0.1f)))
					{
						Debug.Log("PopupManager - Attempt to show RateBox");
						RateBox.Instance.Show();
					}
				}
			}
		}
	}
}
