/*
 * Keeps the player panel in step with the profile and the connection: display name, picture,
 * level, login prompt, identity button for the connected network, online indicator, and friend and
 * message counts. LoadProfile redraws everything on Start, on each profile-update event while
 * enabled, and on application resume. Update polls the backend every frame. It refreshes the login
 * text each frame, but swaps the online indicator and button state only when the online flag
 * changes. Login opens the login popup when no social account is connected, and otherwise
 * re-authenticates.
 */
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace IxroMex.UI {
    public class PlayerIdentity : MonoBehaviour {
        public ImageLoader profileImage;
        public Text displayNameText;
        public CounterHolder levelCounter;
        public Text loginMessage;
        public AnimatedButton loginButton;
        public SocialButtonSetting identityButtonPrefabs;
        public Transform holder;
        public ChildrenStateSwaper onlineStatus;
        public PopupOpener loginOpener;
        public CounterHolder friendCounterHolder;
        public CounterHolder messageCounterHolder;

        private GameObject identityButton;
        /// <summary>
        /// Last seen online state; LoadProfile resets it so Update reacts only to later changes.
        /// </summary>
        private bool m_online;

        // Start is called before the first frame update
        private void Start() {
            LoadProfile();
        }

        // Listen for profile updates while enabled
        private void OnEnable() {
            GameManager.instance.playerManager.onProfileUpdate.AddListener(LoadProfile);
        }

        // Remove profile update listener on disable
        private void OnDisable() {
            GameManager.instance.playerManager.onProfileUpdate.RemoveListener(LoadProfile);
        }

        // Update is called once per frame
        private void Update() {
            bool online = GameManager.instance.baasManager.IsOnline;
            bool connected = GameManager.instance.playerManager.playerProfile.IsSocialConnected;
            // The login button stays tappable unless the player is both online and socially
            // connected.
            bool interactable = !online || !connected;
            // Show loging status
            if (GameManager.instance.baasManager.IsAuthenticating) {
                loginMessage.text = "Logging in...";
            } else {
                // While authenticating, "Logging in..." takes priority; otherwise the prompt
                // clears only when online and connected.
                loginMessage.text = (online && connected) ? string.Empty : "Tap to login";
            }
            // Check profile change => interactive button
            if (online != m_online) {
                m_online = online;
                onlineStatus.Swap(m_online);
                loginButton.SetInteractable(interactable);
            }
        }

        // Reload profile on application resume
        private void OnApplicationPause(bool isPaused) {
            // Runs only when the app is resumed, not when it is paused.
            if (!isPaused) {
                LoadProfile();
            }
        }

        private void LoadProfile() {
            PlayerProfile profile = GameManager.instance.playerManager.playerProfile;
            PlayerState playerData = GameManager.instance.playerManager.playerData;

            // Update
            if (profile.IsSocialConnected) {
                // Update profile image and name
                if (displayNameText) {
                    displayNameText.text = profile.DisplayName;
                }
                if (profileImage) {
                    profileImage.LoadImage(profile.PictureUrl);
                }
                loginMessage.text = string.Empty;
                loginButton.SetInteractable(false);
            } else {
                if (displayNameText) {
                    displayNameText.text = string.Empty;
                }
                if (profileImage) {
                    profileImage.ShowDefaultImage();
                }
                loginMessage.text = "Tap to login";
                loginButton.SetInteractable(true);
            }
            // When the level is zero or less, the level text is blanked and the display name is
            // cleared too, even if it was just set for a connected profile.
            if (playerData.ExpLevel > 0) {
                if (levelCounter) {
                    levelCounter.Value = playerData.ExpLevel;
                }
            } else {
                if (levelCounter) {
                    levelCounter.counterText.text = string.Empty;
                }
                if (displayNameText) {
                    displayNameText.text = string.Empty;
                }
            }

            // Remove old identity button if exist
            if (identityButton != null) {
                Destroy(identityButton);
            }
            // Create new identity button if possible
            GameObject buttonPrefab = identityButtonPrefabs[profile.ConnectedNetwork];
            // A network with no configured prefab leaves the holder without an identity button.
            if (buttonPrefab != null) {
                identityButton = Instantiate(buttonPrefab);
                identityButton.transform.SetParent(holder, false);
                identityButton.transform.localPosition = Vector3.zero;
            }

            m_online = GameManager.instance.baasManager.IsOnline;
            onlineStatus.FindChildren();
            onlineStatus.Swap(m_online);
            bool connected = GameManager.instance.playerManager.playerProfile.IsSocialConnected;
            bool interactable = !m_online || !connected;
            // This overrides the message and button state set earlier; for example, a connected
            // but offline player gets "Tap to login" and a tappable button.
            loginMessage.text = interactable ? "Tap to login" : string.Empty;
            loginButton.SetInteractable(interactable);

            // Update counters
            if (connected) {
                if (friendCounterHolder) {
                    friendCounterHolder.Value = GameManager.instance.socialManager.playerFriends.Count;
                }
                if (messageCounterHolder) {
                    messageCounterHolder.Value = GameManager.instance.socialManager.playerMessages.Count;
                }
            }
        }

        /// <summary>
        /// Without a social connection the login popup is shown; with one, only the backend
        /// authentication is retried.
        /// </summary>
        public void Login() {
            if (!GameManager.instance.playerManager.playerProfile.IsSocialConnected) {
                loginOpener.OpenPopup();
            } else {
                GameManager.instance.baasManager.Authenticate();
            }
        }
    }
}
