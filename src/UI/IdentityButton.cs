using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Graphics;
using UnityEngine;


namespace IxroMex.UI {

    public class IdentityButton : MonoBehaviour {
        public SocialButtonSetting identityButtonPrefabs;
        public Transform holder;
        public ChildrenStateSwaper onlineStatus;
        public PlayerProfile.SocialNetwork socialNetwork;

        /// <summary>
        /// Last seen online state; Update only touches the UI when this differs from the backend.
        /// </summary>
        private bool m_online;
        private AnimatedButton authenticateButton;

        // Start is called first ever Update()
        private void Start() {
            UpdateButton();
        }

        // Update is called once per frame
        private void Update() {
            // Polled every frame so the button reacts to connection changes without an event.
            bool online = GameManager.instance.baasManager.IsOnline;
            // Check profile change => interactive button
            if (online != m_online) {
                m_online = online;
                if (onlineStatus != null)
                    onlineStatus.Swap(m_online);
                if (authenticateButton) {
                    // Once online the login button is hidden, not just disabled; offline it is
                    // shown again and made tappable to retry.
                    if (m_online)
                        authenticateButton.gameObject.SetActive(false);
                    else {
                        authenticateButton.gameObject.SetActive(true);
                        authenticateButton.SetInteractable(true);
                    }
                }
            }
        }

        // Public method to set network to show
        public void SetSocialNetwork(PlayerProfile.SocialNetwork socialNetwork) {
            this.socialNetwork = socialNetwork;
            UpdateButton();
        }

        // Update button based on configurations
        private void UpdateButton() {
            // Clean up old buttons
            foreach (Transform child in holder.transform) {
                Destroy(child.gameObject);
            }

            // Synced here so the next Update does not see a false change and toggle the UI again.
            m_online = GameManager.instance.baasManager.IsOnline;

            // Create button if there is configuration for it
            GameObject buttonPrefab = identityButtonPrefabs[socialNetwork];
            // Networks with no configured prefab get no button, and authenticateButton keeps its
            // previous value.
            if (buttonPrefab != null) {
                GameObject identityButton = Instantiate(buttonPrefab);
                identityButton.transform.SetParent(holder, false);
                identityButton.transform.localPosition = Vector3.zero;
                authenticateButton = identityButton.GetComponentInChildren<AnimatedButton>();
                // Each new instance gets its own listener; destroyed instances take theirs with
                // them.
                authenticateButton.onClick.AddListener(ReAuthenticate);
                if (m_online) {
                    authenticateButton.gameObject.SetActive(false);
                } else {
                    authenticateButton.SetInteractable(true);
                }
            }
            if (onlineStatus != null) {
                // Children are re-collected before swapping because they may have changed since
                // the last build.
                onlineStatus.FindChildren();
                onlineStatus.Swap(m_online);
            }
        }

        // Re-login, intended to be called from UI button
        private void ReAuthenticate() {
            GameManager.instance.baasManager.Authenticate();
        }
    }
}
