using System.Collections.Generic;
using IxroMex.BackEnd;
using IxroMex.BackEnd.BrainCloud;
using IxroMex.Core;
using IxroMex.Utils;
using LitJson;
using UnityEngine;

namespace IxroMex.Graphics
{
    /// <summary>
    /// Owns the brainCloud session: signs in with the network the profile is linked to, links social
    /// networks, and runs the other managers' backend actions once signed in. Each sign-in first
    /// sends the player's unsent changes, then takes the player record, achievements and config from
    /// the backend.
    /// </summary>
    public class BrainCloudManager : MonoBehaviour
    {
        /// <summary>
        /// Coins promised for linking a social network while the config has no login_reward_coins.
        /// </summary>
        public int defaultLoginRewardCoins = 100;

        public PlayerGamification gamification;

        private GlobalConfig config;
        private bool authenticating;
        private bool connecting;
        private List<BCApiBase> pendingActions = new List<BCApiBase>();

        /// <summary>
        /// Made and loaded from local storage on first use, because PlayingClockManager.Load reads it
        /// before Load runs here.
        /// </summary>
        public GlobalConfig globalConfig
        {
            get
            {
                if (config == null)
                {
                    config = new GlobalConfig();
                    config.Load();
                }
                return config;
            }
        }

        /// <summary>
        /// True from the first successful sign-in until a sign-in fails.
        /// </summary>
        public bool IsOnline { get; private set; }

        /// <summary>
        /// True while signing in or linking a social network.
        /// </summary>
        public bool IsAuthenticating => authenticating || connecting;

        public int SocialConnectRewardCoins => globalConfig.Get(GlobalConfig.VarName.login_reward_coins, defaultLoginRewardCoins);

        public void Load()
        {
            gamification = new PlayerGamification();
            gamification.Load();
        }

        /// <summary>
        /// A call while signing in or linking is ignored.
        /// </summary>
        public void Authenticate()
        {
            if (IsAuthenticating)
            {
                return;
            }
            StartAuthentication();
        }

        /// <summary>
        /// Links the network to the current account, signing in first when needed. The profile
        /// records the network and the promised coins are rewarded; a failure shows an error.
        /// A call while signing in or linking is ignored.
        /// </summary>
        public void SocialConnect(PlayerProfile.SocialNetwork network)
        {
            if (IsAuthenticating)
            {
                return;
            }
            connecting = true;
            PopupManager.ProgressPopup("Connecting");

            BCApiBase connector = network == PlayerProfile.SocialNetwork.Twitter ? (BCApiBase)new BCTwitterConnect() : new BCFacebookConnect();
            connector.SetSuccessCallback(data => OnSocialConnected(connector, data))
                .SetFailureCallback(OnSocialConnectFailed);
            RunAuthenticatedAction(connector);
        }

        /// <summary>
        /// Runs the action at once when signed in. Otherwise it waits for a sign-in, started here unless
        /// one is running, and gets the sign-in's failure if that fails.
        /// </summary>
        public static void RunAuthenticatedAction(BCApiBase action)
        {
            BrainCloudManager manager = GameManager.instance.baasManager;
            if (manager.IsOnline)
            {
                action.Execute();
                return;
            }
            manager.pendingActions.Add(action);
            if (!manager.authenticating)
            {
                manager.StartAuthentication();
            }
        }

        private void StartAuthentication()
        {
            authenticating = true;
            BCApiBase authenticator = CreateAuthenticator(GameManager.instance.playerManager.playerProfile.ConnectedNetwork);
            authenticator.SetSuccessCallback(data => OnAuthenticated(authenticator, data))
                .SetFailureCallback(OnAuthenticationFailed);
            authenticator.Execute();
        }

        /// <summary>
        /// A network with no authenticator of its own (Google, Universal) gets the stub, which never
        /// signs in.
        /// </summary>
        private static BCApiBase CreateAuthenticator(PlayerProfile.SocialNetwork network)
        {
            switch (network)
            {
                case PlayerProfile.SocialNetwork.Anonymous:
                    return new BCAnonymousAuthenticate();
                case PlayerProfile.SocialNetwork.Facebook:
                    return new BCFacebookAuthenticate();
                case PlayerProfile.SocialNetwork.Twitter:
                    return new BCTwitterAuthenticate();
                case PlayerProfile.SocialNetwork.GameCenter:
                    return new BCGameCenterAuthenticate();
                default:
                    return new BCStubAuthenticate();
            }
        }

        /// <summary>
        /// Unsent changes go up first and the sign-in is repeated, so only a record read while in sync
        /// replaces the local player. The waiting actions run once the player is updated.
        /// </summary>
        private void OnAuthenticated(BCApiBase authenticator, JsonData data)
        {
            IsOnline = true;
            PlayerManager playerManager = GameManager.instance.playerManager;
            if (!playerManager.playerData.IsSynched)
            {
                CreateSync(playerManager.playerData)
                    .SetSuccessCallback(response =>
                    {
                        playerManager.playerData.SetDirty();
                        playerManager.playerData.ResetSynch();
                        playerManager.playerData.Save();
                        StartAuthentication();
                    })
                    .SetFailureCallback(OnAuthenticationFailed)
                    .Execute();
                return;
            }

            playerManager.SetNetwork(authenticator.network, authenticator.externalId);
            playerManager.UpdatePlayerData(data);
            GameManager.instance.progressManager.UpdatePlayerData(data);
            authenticating = false;

            LoadGamification();
            LoadGlobalConfig();
            GameManager.instance.socialManager.LoadData(true);

            List<BCApiBase> actions = new List<BCApiBase>(pendingActions);
            pendingActions.Clear();
            foreach (BCApiBase action in actions)
            {
                action.Execute();
            }
        }

        private void OnAuthenticationFailed(int code, string error)
        {
            IsOnline = false;
            authenticating = false;

            List<BCApiBase> actions = new List<BCApiBase>(pendingActions);
            pendingActions.Clear();
            foreach (BCApiBase action in actions)
            {
                action.InvokeFailureCallback(code, error);
            }
        }

        /// <summary>
        /// The profile the backend answers with is saved with the network, since SetNetwork alone
        /// does not mark it changed.
        /// </summary>
        private void OnSocialConnected(BCApiBase connector, JsonData data)
        {
            connecting = false;
            PopupManager.DismissProgressPopup();

            PlayerManager playerManager = GameManager.instance.playerManager;
            playerManager.SetNetwork(connector.network, connector.externalId);
            playerManager.UpdatePlayerProfile(data);
            RewardManager.AddReward(ItemType.Coin, SocialConnectRewardCoins, true, 0);

            GameManager.instance.socialManager.LoadData(true);
            GameManager.instance.leaderboardManager.Invalidate();
        }

        private void OnSocialConnectFailed(int code, string error)
        {
            connecting = false;
            PopupManager.DismissProgressPopup();
            PopupManager.ErrorPoup("Login", error);
        }

        /// <summary>
        /// The changes not yet sent: the experience, the unsent statistics, and the amount awarded minus
        /// consumed of each item the backend keeps, as statistics (hints, shuffles, ten seconds) or as
        /// currency (coins, diamonds).
        /// </summary>
        private static BCApiBase CreateSync(PlayerState playerData)
        {
            PlayerStats stats = playerData.UnsynchStats;
            return new BCScriptRunner("SyncPlayerState")
                .AddParam("experienceLevel", playerData.ExpLevel)
                .AddParam("experiencePoints", playerData.ExpPoints)
                .AddParamGroup("statistics")
                .AddParam("stars", stats.stars)
                .AddParam("playedTime", stats.playedTime)
                .AddParam("completeMissions", stats.completeMissions)
                .AddParam("oneStarMissions", stats.oneStarMissions)
                .AddParam("twoStarsMissions", stats.twoStarsMissions)
                .AddParam("threeStarsMissions", stats.threeStarsMissions)
                .AddParam("collectedCandy", stats.collectedCandy)
                .AddParam("collectedBadges", stats.collectedBadges)
                .AddParam("usedHints", stats.usedHints)
                .AddParam("usedShuffles", stats.usedShuffles)
                .AddParam("usedTenSeconds", stats.usedTenSeconds)
                .AddParam("hints", Change(playerData, ItemType.Hint))
                .AddParam("shuffles", Change(playerData, ItemType.Shuffle))
                .AddParam("tenseconds", Change(playerData, ItemType.TenSeconds))
                .AddParamGroup("currency")
                .AddParam("BasicCoin", Change(playerData, ItemType.Coin))
                .AddParam("Diamond", Change(playerData, ItemType.Diamond));
        }

        private static int Change(PlayerState playerData, ItemType itemType)
        {
            PlayerItem item = playerData.GetInventory(itemType);
            return item.awarded - item.consumed;
        }

        /// <summary>
        /// The definitions come first, then the milestones the player completed. Definitions are
        /// taken only while none are stored, since taking them again clears the milestones' achieved
        /// flags and their rewards would be given again.
        /// </summary>
        private void LoadGamification()
        {
            new BCGamificationLoader(false)
                .SetSuccessCallback(data =>
                {
                    if (gamification.Milestones.Count == 0 && data.ValueAsList("achievements") != null)
                    {
                        gamification.LoadFromJson(data);
                        gamification.Save();
                    }
                    new BCGamificationLoader(true)
                        .SetSuccessCallback(gamification.ParseAchievedMilestones)
                        .Execute();
                })
                .Execute();
        }

        /// <summary>
        /// The script answers with one element per value, each holding its name and value.
        /// </summary>
        private void LoadGlobalConfig()
        {
            new BCScriptRunner("LoadGlobalConfig")
                .SetSuccessCallback(data =>
                {
                    globalConfig.LoadFromJson(data);
                    globalConfig.Save();
                })
                .Execute();
        }
    }
}
