/*
 * Shows one leaderboard in a popup with two tabs, a global ranking and a social ranking. Switching
 * tabs turns one LeaderBoardUI on and the other off. ShowLeaderboard stores the id, sets the
 * heading and icon, then either draws right away or subscribes ShowLeaderboards to the shared
 * leaderboard manager's ready event and starts a load. ShowLeaderboards fills both views for the
 * stored id, and OnDisable drops that subscription. When the profile has no social connection, a
 * confirm popup offers login.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Config;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    /// <summary>
    /// UI script for player leader board popup.
    /// </summary>
    public class LeaderBoardPopup : Popup
    {
        public Text headingText;
        public Text infoText;
        public SpritesHolder iconHolder;

        public LeaderBoardUI globalLeaderboardUI;
        public LeaderBoardUI socialLeaderboardUI;

        /// <summary>
        /// Set by ShowLeaderboard and read later by ShowLeaderboards, which may run from the ready
        /// event after this call returns.
        /// </summary>
        private string leaderboardId;
        
        void Start()
        {
            // The popup opens on the global tab.
            ShowGlobalRanking();
        }

        void OnDisable()
        {
            // Pairs with the AddListener in LoadLeaderboards, so a load that finishes after the
            // popup is disabled does not call back into it.
            GameManager.instance.leaderboardManager.onLeaderboardsReady.RemoveListener(ShowLeaderboards);
        }
            
        public void ShowLeaderboard(string leaderboardId, string title, string icon)
        {
            this.leaderboardId = leaderboardId;
            headingText.text = title;
            iconHolder.SetSprites(icon);
            
            LoadLeaderboards();
        }

        public void ShowSocialRanking()
        {
            globalLeaderboardUI.gameObject.SetActive(false);
            socialLeaderboardUI.gameObject.SetActive(true);            
        }

        public void ShowGlobalRanking()
        {
            socialLeaderboardUI.gameObject.SetActive(false);
            globalLeaderboardUI.gameObject.SetActive(true);               
        }

        void LoadLeaderboards()
        {
            var leaderboardManager = GameManager.instance.leaderboardManager;

            if (leaderboardManager.LeaderboardsReady)
            {
                ShowLeaderboards();
            }
            else
            {
                // The listener is added before LoadAllLeaderboards, so a load that signals ready
                // during that call still reaches ShowLeaderboards.
                leaderboardManager.onLeaderboardsReady.AddListener(ShowLeaderboards);
                leaderboardManager.LoadAllLeaderboards();
                // Placeholder text that ShowLeaderboards clears or replaces with an error.
                infoText.text = "Loading...";
            }
        }

        void ShowLeaderboards()
        {
            var leaderboardManager = GameManager.instance.leaderboardManager;

            var leaderboard = leaderboardManager.GetLeaderboard(leaderboardId, false);

            if ( leaderboard != null )
            {
                infoText.text = string.Empty;

                globalLeaderboardUI.ShowLeaderboard(leaderboard);
            }
            else
            {
                infoText.text = "Loading Error. Please try again later";
            }

            // Both lookups write infoText, so the social result sets the final text. For example,
            // a missing global board followed by a found social board ends with empty text.
            var socialLeaderboard = leaderboardManager.GetLeaderboard(leaderboardId, true);
            
            if ( socialLeaderboard != null )
            {
                infoText.text = string.Empty;
                
                socialLeaderboardUI.ShowLeaderboard(socialLeaderboard);
            }
            else
            {
                infoText.text = "Loading Error. Please try again later";
            }

            // Runs each time the boards are drawn, including when the ready event fires.
            if (!GameManager.instance.playerManager.playerProfile.IsSocialConnected)
            {
                PopupManager.ConfirmPopup("Social Connect", "Please login to view your ranking", PopupManager.LoginPopup, null, "Login", "Later");
            }

        }
    }
}
