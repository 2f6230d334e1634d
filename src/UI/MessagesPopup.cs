/*
 * Shows the player's messages from the social manager when the popup starts. The counter shows how
 * many there are. The list view receives the messages, or the info text is shown instead when
 * there are none.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    /// <summary>
    /// UI script for showing messages popup.
    /// </summary>
    public class MessagesPopup : Popup
    {
        public CounterHolder totalMessagesCounter;
        public PlayerMessagesUI messagesUI;
        public Text infoText;

        void Start()
        {
            var socialManager = GameManager.instance.socialManager;
            var messages = socialManager.playerMessages.Messages;

            totalMessagesCounter.Value = messages.Count; 

            if ( messages.Count > 0 )
            {
                messagesUI.ShowItems(messages, false);
                infoText.enabled = false;
            }
            else
            {
                // With an empty list the counter reads 0 and only the info text is visible.
                infoText.enabled = true;
            }
        }
    }
}
