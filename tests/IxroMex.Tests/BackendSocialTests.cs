/*
 * Drives the game end to end against a fake brainCloud server. Each test queues canned answers
 * with BrainCloudServer.Queue, plays a script of clicks and waits through Run, and then checks the
 * calls the server recorded, the values in the save and the text on the screen. Data and Script
 * wrap short single-quoted JSON into full server answers. Sent and Runs read back RunScript calls,
 * and Saved loads a fresh copy from the save. Restart quits and boots again on the same data path,
 * so a test can check what survives a new start.
 */
using System.Linq;
using BrainCloud;
using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Graphics;
using IxroMex.UI;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Network = IxroMex.BackEnd.PlayerProfile.SocialNetwork;
using Object = UnityEngine.Object;

namespace IxroMex.Tests
{
    /// <summary>Backend and social: sign-in, connecting, friends, invites, items, leaderboards, achievements (J3, J4, J27-J31).</summary>
    public class BackendSocialTests : GameTest
    {
        /// <summary>
        /// Looked up on each use rather than stored, so these follow whatever GameManager.instance
        /// holds after a Restart.
        /// </summary>
        static PlayerManager Player
        {
            get { return GameManager.instance.playerManager; }
        }

        static bool Online
        {
            get { return GameManager.instance.baasManager.IsOnline; }
        }

        /// <summary>A server answer: the whole response around the data.</summary>
        static string Data(string json)
        {
            // Single quotes become double quotes so the JSON needs no escapes; every single quote
            // changes, so a value can't hold an apostrophe. Data("{'a':1}") gives
            // {"status":200,"data":{"a":1}}.
            return "{\"status\":200,\"data\":" + json.Replace('\'', '"') + "}";
        }

        /// <summary>A script's answer: its return around the data.</summary>
        static string Script(string json)
        {
            // Data converts the wrapper's single quotes along with the rest: Script("{'x':1}")
            // gives the data {"response":{"scriptSuccess":true,"scriptReturn":{"x":1}}}.
            return Data("{'response':{'scriptSuccess':true,'scriptReturn':" + json + "}}");
        }

        /// <summary>The parameters the last run of the script sent.</summary>
        static JsonData Sent(string script)
        {
            // Last throws if no run of that script was recorded, so the test fails here when the
            // script was never called; the script data is sent as a JSON string and is parsed back
            // here.
            BrainCloudCall call = BrainCloudServer.Calls.Last(c => c.operation == "RunScript" && (string)c.parameters["scriptName"] == script);
            return JsonMapper.ToObject((string)call.parameters["jsonScriptData"]);
        }

        /// <summary>What the save holds.</summary>
        static T Saved<T>() where T : PersistentData, new()
        {
            // A new instance loads from the save, so the check sees what was stored and not the
            // live object the game holds.
            T data = new T();
            data.Load();
            return data;
        }

        static int CallCount(string operation)
        {
            return BrainCloudServer.Calls.Count(c => c.operation == operation);
        }

        static int Runs(string script)
        {
            return BrainCloudServer.Calls.Count(c => c.operation == "RunScript" && (string)c.parameters["scriptName"] == script);
        }

        /// <summary>The app closes (PlayerPrefs are written) and starts again on the same save.</summary>
        void Restart()
        {
            // Saving after Quit means that anything put into PlayerPrefs while quitting is also in
            // the save that Boot reads.
            Application.Quit();
            PlayerPrefs.Save();
            Example.Program.Boot(dataPath);
        }

        void ConnectFacebook()
        {
            Run("click Login", "click Facebook", "wait 1", "click Close");
        }

        [Fact]
        public void SignInAtStartFillsProfileLevelStatisticsAndBalances()
        {
            // One wait lets the anonymous sign-in of the start finish; the server then holds
            // exactly one player record, which Single checks.
            Run("wait 1");
            BrainCloudPlayer record = BrainCloudServer.Players.Values.Single();
            Assert.True(Online);
            Assert.Equal(record.profileId, Player.playerProfile.ProfileId);
            Assert.Equal(Network.Anonymous, Player.playerProfile.ConnectedNetwork);
            Assert.Contains("Login \"Tap to login\"", Screen());

            // These changes are made on the server's record only, to show that they reach the
            // client on the next start.
            record.playerName = "Bo";
            record.experienceLevel = 2;
            record.statistics["stars"] = 7;
            record.statistics["hints"] = 3;
            record.currency["BasicCoin"] = 250;
            record.currency["Diamond"] = 4;
            Restart();
            Run("wait 1");
            // The first start sends its unsent changes and signs in again; the restart is in sync.
            Assert.Equal(3, CallCount("AuthenticateAnonymous"));
            // The name is read from the save, while the level, statistics and balances come from
            // the live player data; the "hints" statistic is expected as the Hint balance, and
            // BasicCoin as the coins shown.
            Assert.Equal("Bo", Saved<PlayerProfile>().DisplayName);
            Assert.Equal(2, Player.playerData.ExpLevel);
            Assert.Equal(7, Player.playerData.Statistics.stars);
            Assert.Equal(3, Player.playerData.GetInventory(ItemType.Hint).balance);
            Assert.Equal(4, Player.playerData.GetInventory(ItemType.Diamond).balance);
            Assert.True(Player.playerData.IsSynched);
            Assert.Contains("Coins 250", Screen());
        }

        [Fact]
        public void FailedSignInLeavesThePlayerOfflineUntilTheIdentityButtonSignsIn()
        {
            // Going offline before the restart makes the sign-in of the new start fail.
            BrainCloudServer.Offline = true;
            Restart();
            Run("wait 1");
            Assert.False(Online);
            Assert.Contains("SignIn", Screen());

            BrainCloudServer.Offline = false;
            Run("click SignIn");
            Assert.True(Online);
            Assert.DoesNotContain("SignIn", Screen());
        }

        [Theory]
        [InlineData(Network.Facebook, "AuthenticateFacebook")]
        [InlineData(Network.Twitter, "AuthenticateTwitter")]
        [InlineData(Network.GameCenter, "AuthenticateGameCenter")]
        [InlineData(Network.Google, null)]
        public void EachConnectedNetworkSignsInWithItsOwnAuthenticator(Network network, string operation)
        {
            Run("wait 1");
            Player.SetNetwork(network, "linked-1");
            Player.playerProfile.SetDirty();
            Player.playerProfile.Save();
            // The call count before the restart, so Skip below looks only at calls of the new
            // start, the first of which must be its sign-in.
            int calls = BrainCloudServer.Calls.Count;
            Restart();
            Run("wait 1");

            BrainCloudCall signIn = BrainCloudServer.Calls.Skip(calls).FirstOrDefault();
            // Google has no authenticator here: the new start makes no call, stays offline and
            // shows SignIn.
            Assert.Equal(operation, signIn == null ? null : signIn.operation);
            Assert.Equal(operation != null, Online);
            Assert.Equal(operation == null, Screen().Contains("SignIn"));
        }

        [Fact]
        public void AnActionWaitingForAFailedSignInGetsTheFailure()
        {
            BrainCloudServer.Offline = true;
            Restart();
            Run("wait 1", "click Leaderboards");
            // The count covers attempts before and after the restart; the leaderboard script never
            // runs and the error toast shows instead.
            Assert.Equal(3, CallCount("AuthenticateAnonymous"));
            Assert.Contains("Loading Error. Please try again later", Screen());
            Assert.Equal(0, Runs("LoadAllLeaderboards"));
        }

        [Fact]
        public void ConnectingFacebookFromTheLoginPopupRecordsTheNetworkAndGivesTheReward()
        {
            Run("wait 1");
            // The name is set on the server before connecting, and the asserts below expect it in
            // the save afterwards.
            BrainCloudServer.Players.Values.Single().playerName = "Bo";
            Run("click Login", "click Facebook", "wait 1");
            JsonData sent = Sent("SocialConnect");
            Assert.Equal("Facebook", (string)sent["authenticationType"]);
            Assert.True((bool)sent["autoMerge"]);
            // The id and the token must be the ones the Facebook fake holds.
            Assert.Equal(SPFacebook.Instance.UserId, (string)sent["externalId"]);
            Assert.Equal(SPFacebook.Instance.AccessToken, (string)sent["authenticationToken"]);
            Assert.Equal(Network.Facebook, Saved<PlayerProfile>().ConnectedNetwork);
            Assert.Equal("Bo", Saved<PlayerProfile>().DisplayName);
            Assert.True(Player.playerProfile.IsSocialConnected);
            Assert.Contains("popup RewardPopup: <Coin> | x100", Screen());

            // The 100 coins are checked after the popup closes, and the Login button is then
            // disabled.
            Run("click Close");
            Assert.Equal(100, Player.playerData.GetInventory(ItemType.Coin).balance);
            Assert.Contains("Login (disabled)", Screen());

            // The next start signs in with Facebook to the record the account was linked to.
            string profileId = Player.playerProfile.ProfileId;
            Restart();
            Run("wait 1");
            // Only the latest Authenticate call is checked, since earlier starts also signed in.
            Assert.Equal("AuthenticateFacebook", BrainCloudServer.Calls.Last(c => c.operation.StartsWith("Authenticate")).operation);
            Assert.Equal(profileId, Player.playerProfile.ProfileId);
            Assert.Equal(100, Player.playerData.GetInventory(ItemType.Coin).balance);
        }

        [Fact]
        public void TheLoginReminderConnectsTwitterAndThenNoLongerShows()
        {
            Run("wait 1");
            // With this progress set, opening the Shop is expected to show the login reminder.
            GameManager.instance.progressManager.playerProgress.SetProgress(2, 2);
            Run("click Shop");
            Assert.Contains("popup LoginReminderPopup: Connect your account and get coins | +100 coins", Screen());

            Run("click Twitter", "wait 1", "click Close");
            // The Twitter token is sent as the token and the secret joined by a colon.
            Assert.Equal("tw_token_1:tw_secret_1", (string)Sent("SocialConnect")["authenticationToken"]);
            Assert.Equal(Network.Twitter, Player.playerProfile.ConnectedNetwork);
            Assert.Equal(100, Player.playerData.GetInventory(ItemType.Coin).balance);
            // Once the account is connected, opening the Shop again must not bring the reminder
            // back.
            Run("click Home", "click Shop");
            Assert.DoesNotContain("LoginReminderPopup", Screen());
        }

        [Fact]
        public void FriendsFoundBySearchAreAddedAndRemovedWhenTheShopCloses()
        {
            // The canned search answer holds a single match, with profile id p7.
            BrainCloudServer.Queue("FindUsersBySubstrName", Data("{'matches':[{'profileId':'p7','profileName':'Bobby','pictureUrl':''}]}"));
            Run("wait 1", "click Shop", "click Friends", "click AddFriends");
            InputField name = GameObject.Find("SearchName").GetComponent<InputField>();
            // With only two letters the Search button is expected to stay disabled; the full name
            // below enables it.
            name.text = "Bo";
            Assert.Contains("Search (disabled)", Screen());
            name.text = "Bobby";
            Run("click Search", "click Bobby");
            Assert.Equal("Bobby", (string)BrainCloudServer.Calls.Last(c => c.operation == "FindUsersBySubstrName").parameters["searchText"]);
            Assert.Contains("Friend Request Sent", Screen());

            // The friend request is checked only after leaving the Shop and waiting: the last call
            // then carries p7, and the save holds the friend.
            Run("click Close", "click Close", "click Home", "wait 1");
            Assert.Equal(new[] { "p7" }, (string[])BrainCloudServer.Calls.Last().parameters["profileIds"]);
            Assert.Equal("Bobby", Saved<PlayerFriends>().Friends.Single().name);

            // Clicking the friend in the list and leaving the Shop again is expected to send
            // RemoveFriends and leave no friends.
            Run("click Shop", "click Friends", "click Bobby", "click Close", "click Home", "wait 1");
            Assert.Equal("RemoveFriends", BrainCloudServer.Calls.Last().operation);
            Assert.Equal(0, GameManager.instance.socialManager.playerFriends.Count);
        }

        [Fact]
        public void AFailedFriendRequestClearsThePendingFriendsWithAToast()
        {
            BrainCloudServer.Queue("FindUsersBySubstrName", Data("{'matches':[{'profileId':'p7','profileName':'Bobby','pictureUrl':''}]}"));
            Run("wait 1", "click Shop", "click Friends", "click AddFriends", "click Search", "click Bobby");
            // The server goes offline only after the friend was picked, so the request sent on
            // leaving the Shop fails.
            BrainCloudServer.Offline = true;
            Run("click Close", "click Close", "click Home");
            Assert.Contains("Error adding friends. Please try again later", Screen());
            Assert.Equal(0, GameManager.instance.socialManager.playerFriends.PendingCount);
            Assert.Equal(0, GameManager.instance.socialManager.playerFriends.Count);
        }

        [Fact]
        public void InvitesAndTheAppTweetCarryTheShareTextWithItsPlaceholdersReplaced()
        {
            Run("wait 1");
            ConnectFacebook();
            Run("click Shop", "click Friends", "click AddFriends", "click Invite");
            // Single requires exactly one SendInvite post; its first text is the product name and
            // its second the share text with the app placeholders filled in.
            string[] invite = SPFacebook.Instance.Posts.Single(p => p.Method == "SendInvite").Texts;
            Assert.Equal(Application.productName, invite[0]);
            Assert.Equal("Play " + Application.productName + " with me! " + SocialManager.AppStoreUrl + " #WIMD #FidgetSpinner", invite[1]);
            // Either the success toast or the reward popup is accepted, as the regex alternation
            // allows.
            Assert.Matches("Facebook Post Success|popup RewardPopup", Screen());

            Run("click Close", "click Close", "click Home", "click AppInvite", "click TweetApp");
            string tweet = SPShareUtility.Shares.Last(s => s.Method == "TwitterShare").Texts[0];
            Assert.StartsWith("Play " + Application.productName + " with me! " + SocialManager.AppStoreUrl, tweet);
            // No APP_ placeholder may remain in the tweet, and an image must be attached to it.
            Assert.DoesNotContain("APP_", tweet);
            Assert.NotNull(SPShareUtility.Shares.Last(s => s.Method == "TwitterShare").Texture);
        }

        [Fact]
        public void AtMostThreeItemRequestsAreSent()
        {
            // Three canned answers, one for each allowed request, each with its own entity id r1
            // to r3.
            for (int i = 1; i <= 3; i++)
            {
                BrainCloudServer.Queue("RequestItem", Script("{'entityId':'r" + i + "','updatedAt':" + i + ",'data':{'item':'Hint','quantity':1}}"));
            }
            Run("wait 1", "click Shop", "click AskFriends", "click Request");
            Assert.Contains("Request Sent. Good luck!", Screen());
            // Each request is followed by a wait so its answer arrives before the next one; the
            // save then holds three messages.
            Run("wait 1", "click AskFriends", "click Request", "wait 1", "click AskFriends", "click Request", "wait 1");
            Assert.Equal("Hint", (string)Sent("RequestItem")["item"]);
            Assert.Equal(3, Saved<PlayerMessages>().Count);

            // The fourth request is refused with a toast, and no fourth RequestItem script runs.
            Run("click AskFriends", "click Request");
            Assert.Contains("You can only send up to 3 requests", Screen());
            Assert.Equal(3, Runs("RequestItem"));
        }

        [Fact]
        public void AReceivedItemIsAcceptedIntoTheInventoryAndSentToAFriendWhoAsked()
        {
            // The canned social data: one friend, one message giving 2 shuffles (g1) and one
            // request from that friend for 1 shuffle (r9).
            BrainCloudServer.Queue("LoadSocialData", Script("{'friends':[{'playerId':'f1','name':'Ann','pictureUrl':''}],"
                + "'yourMessages':[{'entityId':'g1','updatedAt':2,'data':{'item':'Shuffle','quantity':2,'sender':{'playerId':'f1','playerName':'Ann','pictureUrl':''}}}],"
                + "'friendMessages':[{'userId':'f1','entities':[{'entityId':'r9','updatedAt':3,'data':{'item':'Shuffle','quantity':1}}]}]}"));
            Run("wait 1");
            ConnectFacebook();
            Run("click Shop", "click Messages");
            Assert.Contains("2 messages | shuffles | Ann sent you shuffles", Screen());

            // Accepting must name g1 in the call and raise the Shuffle balance to 2, both in
            // memory and in the save.
            Run("click Accept");
            Assert.Equal("g1", (string)BrainCloudServer.Calls.Last().parameters["entityId"]);
            Assert.Equal(2, Player.playerData.GetInventory(ItemType.Shuffle).balance);
            Assert.Equal(2, Saved<PlayerState>().GetInventory(ItemType.Shuffle).balance);
            Assert.Contains("popup ReceiveItemPopup: Ann sent you | <Shuffle> | x2", Screen());

            Run("click Close", "click Send");
            Assert.Contains("Ann asks for | x1 | you have 2", Screen());
            // Giving answers request r9 of friend f1, after which no message is left.
            Run("click Give");
            Assert.Contains("Item Sent. Thank you!", Screen());
            JsonData sent = Sent("SendItem");
            Assert.Equal("r9", (string)sent["requestId"]);
            Assert.Equal("f1", (string)sent["friendId"]);
            Assert.Equal(0, GameManager.instance.socialManager.playerMessages.Count);
        }

        [Fact]
        public void LeaderboardsShowTheirRecordsWithRanks()
        {
            // Global entries carry the server's ranks, 1 and 57; social entries carry none, and
            // the screen shows their places in the list, 1 and 2.
            BrainCloudServer.Queue("LoadAllLeaderboards", Script("{'global':[{'leaderboardId':'stars','leaderboard':["
                + "{'playerId':'z','playerName':'Zed','pictureUrl':'','score':900,'rank':1},{'playerId':'me','playerName':'Me','pictureUrl':'','score':30,'rank':57}]}],"
                + "'social':[{'leaderboardId':'stars','leaderboard':[{'playerId':'f1','name':'Ann','pictureUrl':'','score':40},{'playerId':'me','name':'Me','pictureUrl':'','score':30}]}]}"));
            Run("wait 1", "click Leaderboards");
            Assert.Contains("Please login to view your ranking", Screen());
            // Later dismisses the login prompt and opens the board.
            Run("click Later");
            Assert.Contains("popup LeaderBoardPopup: Top stars | 1 | Zed | 900 | 57 | Me | 30", Screen());
            Run("click Social");
            Assert.Contains("popup LeaderBoardPopup: Top stars | 1 | Ann | 40 | 2 | Me | 30", Screen());

            Run("click Close", "click Leaderboards");
            // Opening the board a second time reuses the loaded data, so the script has run only
            // once.
            Assert.Equal(1, Runs("LoadAllLeaderboards"));
        }

        [Fact]
        public void AMilestoneReachedBySyncedStatisticsIsRewardedOnceOnALaterSceneLoadAndShared()
        {
            // The start's server: a milestone of 6 stars.
            Example.GameData.Server();
            Run("wait 1");
            // 3 of the 6 stars: after the restart the bar reads 3 / 6 = 0.5, and no reward shows
            // yet.
            Player.playerData.UpdateStats(new PlayerStats { stars = 3 });
            Player.playerData.Save();
            Restart();
            Run("wait 1", "click Achievements", "click Later");
            Assert.Contains("popup AchievementsPopup: Stars | Win 6 stars", Screen());
            Assert.Equal(0.5f, Object.FindObjectOfType<AchievementItem>().progressBar.Value);
            Run("click Close", "click Shop");
            Assert.DoesNotContain("AchievementRewardPopup", Screen());

            // The test relies on this second 3 adding up to the 6-star milestone, which is
            // rewarded only after the next restart, when the Shop scene loads.
            Player.playerData.UpdateStats(new PlayerStats { stars = 3 });
            Player.playerData.Save();
            Restart();
            Run("wait 1", "click Shop");
            Assert.Contains("popup AchievementRewardPopup: First steps | Win stars", Screen());
            Run("click Twitter");
            Assert.StartsWith("I got this achievement: First steps", SPShareUtility.Shares.Last().Texts[0]);
            // Neither another scene load nor another restart shows the reward again, and the save
            // keeps a single milestone.
            Run("click Close", "click Close", "click Home", "click Shop");
            Assert.DoesNotContain("AchievementRewardPopup", Screen());
            Restart();
            Run("wait 1", "click Shop");
            Assert.DoesNotContain("AchievementRewardPopup", Screen());
            Assert.Single(Saved<PlayerGamification>().Milestones);
        }
    }
}
