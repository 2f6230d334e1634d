/*
 * Bridges the PaperPlaneTools alert API to the game's AlertPopup. Show opens a popup and fills its
 * optional icon, image, title, message and three buttons from the alert. Every button and the
 * dismiss panel route through Dismiss, which closes that popup and then runs the callback stored
 * by SetOnDismiss. The icon and image come from this opener's own fields rather than from the
 * alert, so every alert one opener shows gets the same decoration.
 */
namespace IxroMex.UI
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Shows PaperPlaneTools alerts in the game's AlertPopup. popupScript refers to the last opened
    /// popup; Dismiss closes the popup whose button or panel was used.
    /// </summary>
    public class AlertOpener : PopupOpener, PaperPlaneTools.IAlertPlatformAdapter
    {
        public string iconName;
        public string imageUrl;

        /// <summary>
        /// Set through SetOnDismiss and invoked after each dismissal; while it is null, nothing
        /// extra runs.
        /// </summary>
        private System.Action onDismiss;

        private AlertPopup popupScript;

        #region IAlertPlatformAdapter Impl

        public void SetOnDismiss(System.Action action)
        {
            this.onDismiss = action;
        }

        public void Show(PaperPlaneTools.Alert alert)
        {
            this.popupScript = OpenPopup<AlertPopup>();
            // Copied into a local so the click closures below close this exact popup, even if a
            // later Show replaces popupScript.
            AlertPopup popup = this.popupScript;

            if (this.popupScript.iconHolder)
            {
                // An empty iconName hides the icon holder; otherwise the sprite name is set and
                // the sprites for it are loaded.
                if (string.IsNullOrEmpty(this.iconName))
                {
                    this.popupScript.iconHolder.gameObject.SetActive(false);
                }
                else
                {
                    this.popupScript.iconHolder.spriteName = this.iconName;
                    this.popupScript.iconHolder.SetSprites(this.iconName);
                }
            }

            if (this.popupScript.imageLoader)
            {
                if (string.IsNullOrEmpty(this.imageUrl))
                {
                    this.popupScript.imageLoader.gameObject.SetActive(false);
                }
                else
                {
                    this.popupScript.imageLoader.LoadImage(this.imageUrl);
                }
            }

            this.popupScript.titleText.gameObject.SetActive(alert.Title != null);
            if (this.popupScript.titleText != null)
            {
                this.popupScript.titleText.text = alert.Title != null ? alert.Title : string.Empty;
            }
            this.popupScript.messageText.gameObject.SetActive(alert.Message != null);
            if (this.popupScript.messageText != null)
            {
                this.popupScript.messageText.text = alert.Message != null ? alert.Message : string.Empty;
            }

            this.SetButton(this.popupScript.positiveButton, alert.PositiveButton);
            this.SetButton(this.popupScript.neutralButton, alert.NeutralButton);
            this.SetButton(this.popupScript.negativeButton, alert.NegativeButton);

            if (this.popupScript.dismissPanel != null)
            {
                UnityEngine.EventSystems.EventTrigger trigger = this.popupScript.dismissPanel.GetComponent<UnityEngine.EventSystems.EventTrigger>();

                if (trigger == null)
                {
                    trigger = this.popupScript.dismissPanel.AddComponent(typeof(UnityEngine.EventSystems.EventTrigger)) as UnityEngine.EventSystems.EventTrigger;
                }

                if (trigger != null)
                {
                    // The panel's trigger list is replaced with a new list holding a single
                    // PointerClick entry, so entries left by an earlier alert on the same panel no
                    // longer fire.
                    List<UnityEngine.EventSystems.EventTrigger.Entry> triggers = new List<UnityEngine.EventSystems.EventTrigger.Entry>();
                    trigger.triggers = triggers;

                    triggers.RemoveAll((foo) => { return true; });

                    UnityEngine.EventSystems.EventTrigger.Entry entry = new UnityEngine.EventSystems.EventTrigger.Entry();
                    entry.eventID = UnityEngine.EventSystems.EventTriggerType.PointerClick;
                    entry.callback.AddListener((eventData) => { this.Dismiss(popup); });
                    triggers.Add(entry);
                }
            }
        }

        /// <summary>
        /// The popup is closed first, and onDismiss runs afterwards.
        /// </summary>
        public void Dismiss(AlertPopup popup)
        {
            popup.Close();

            if (this.onDismiss != null)
            {
                this.onDismiss();
            }
        }

        public void HandleEvent(string name, string value)
        {
        }
        #endregion

        /// <summary>
        /// The button is shown only when the alert defines it, and it is labelled with the first
        /// Text found among its children, inactive ones included.
        /// </summary>
        private void SetButton(AnimatedButton uiButton, PaperPlaneTools.AlertButton alertButton)
        {
            if (uiButton != null)
            {
                uiButton.gameObject.SetActive(alertButton != null);

                Component[] comps = uiButton.GetComponentsInChildren(typeof(Text), true);
                if (comps != null && comps.Length > 0)
                {
                    Text text = (Text)comps[0];
                    text.text = (alertButton != null && alertButton.Title != null) ? alertButton.Title : string.Empty;
                }

                // Runtime listeners from a previously shown alert are removed here. Dismiss is
                // added before the handler, so a click closes the popup and fires onDismiss before
                // the alert's own handler runs.
                uiButton.onClick.RemoveAllListeners();
                AlertPopup popup = this.popupScript;
                uiButton.onClick.AddListener(() => this.Dismiss(popup));

                if (alertButton != null && alertButton.Handler != null)
                {
                    uiButton.onClick.AddListener(() => { alertButton.Handler(); });
                }
            }
        }
    }
}
