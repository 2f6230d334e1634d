/*
 * Searches players by name through a BrainCloud action and shows the matches in the friends list
 * UI. The search button is enabled only for queries of three or more characters and is disabled
 * while a request is running. On success, PlayerFriend entries are built from the response's
 * matches array and either shown or replaced by the no-result holder; on failure, a service error
 * popup is shown.
 */
using IxroMex.BackEnd;
using IxroMex.BackEnd.BrainCloud;
using IxroMex.Graphics;
using IxroMex.Utils;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    /// <summary>
    /// Search friends popup
    /// </summary>
    public class SearchFriendsPopup : Popup
    {
        public PlayerFriendsUI friendsUI;
        public Text searchText;
        public AnimatedButton searchButton;
        public GameObject noResultHolder;

        public void OnSearchFieldChanged(string text)
        {
            searchButton.SetInteractable(text.Length >= 3);
        }

        public void SearchFriends()
        {
            PopupManager.ToastMessage("Searching friends...", "Friends");
            searchButton.SetInteractable(false);
            noResultHolder.SetActive(false);

            friendsUI.ClearItems();
            // The list is cleared before the request so old results don't mix with the new ones,
            // and at most 50 matches are asked for.
            BrainCloudManager.RunAuthenticatedAction(
                new BCSearchFriends(searchText.text, 50)
                .SetSuccessCallback(OnSearchFriends)
                .SetFailureCallback(OnSearchFriendsError)
            );
        }

        private void OnSearchFriends(JsonData response)
        {
            searchButton.SetInteractable(true);

            var players = new System.Collections.Generic.List<PlayerFriend>();

            var matches = response.ValueAsList("matches");
            foreach (object match in matches)
            {
                JsonData data = match as JsonData;

                PlayerFriend item = new PlayerFriend();
                // Each string field is read with an empty-string fallback, and the summary is
                // parsed from the playerSummaryData field of the same match.
                item.id = data["profileId"].ValueAsString(string.Empty);
                item.name = data["profileName"].ValueAsString(string.Empty);
                item.pictureUrl = data["pictureUrl"].ValueAsString(string.Empty);
                item.summary = PlayerSummary.ParseJson(data, "playerSummaryData");
                players.Add(item);
            }

            if (players.Count > 0)
            {
                friendsUI.ShowItems(players, false);
            }
            else
            {
                noResultHolder.SetActive(true);
            }
        }

        private void OnSearchFriendsError(int code, string error)
        {
            searchButton.SetInteractable(true);

            PopupManager.ServiceErrorPoup("Friends Service");
        }
    }
}
