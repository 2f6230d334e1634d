/*
 * Drives the game through scripted clicks, taps and waits and checks inventory balances, shop
 * purchases, store and ad outcomes, the bonus wheel, skipping a mission's wait with an ad, and the
 * reward queue. Each check looks at the live state and also at freshly loaded saves. The helpers
 * build on each other: Win clears a one-row board by tapping equal faces, PlayTutorials uses Win
 * to reach the map, and FreePack and Spin wrap the shop and wheel steps together with their ad
 * checks. Balance reads the in-memory player data and Saved loads a new PlayerState, so comparing
 * the two shows whether a change was written out or only held in memory. Settings on AppStore,
 * AdNetwork and BrainCloudServer are made before the clicks they affect.
 */
using System.Collections.Generic;
using Ads;
using BrainCloud;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.Graphics;
using IxroMex.UI;
using Store;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace IxroMex.Tests
{
    /// <summary>Inventory, shops and rewards: J17-J19 and J24-J26.</summary>
    public class InventoryShopTests : GameTest
    {
        /// <summary>
        /// Looked up through GameManager.instance on every access, so after a reboot it follows
        /// whichever manager is current.
        /// </summary>
        static PlayerManager Player
        {
            get { return GameManager.instance.playerManager; }
        }

        /// <summary>
        /// Reads the in-memory balance. It can differ from Saved while a change is shown but not
        /// yet persisted, which J26 relies on.
        /// </summary>
        static int Balance(ItemType item)
        {
            return Player.playerData.GetInventory(item).balance;
        }

        /// <summary>
        /// Loads a new PlayerState from storage on each call, so it reflects only what was saved
        /// and not what the live PlayerManager holds.
        /// </summary>
        static int Saved(ItemType item)
        {
            var saved = new PlayerState();
            saved.Load();
            return saved.GetInventory(item).balance;
        }

        /// <summary>Taps pairs of alike items until the board is clear (each level here is one row: any pair connects).</summary>
        void Win()
        {
            Board board = Object.FindObjectOfType<GamePlayManager>().game.board;
            // Each pass removes one pair. The loop ends when a scan of row 0 finds no repeated
            // face.
            while (true)
            {
                // Rebuilt on every pass because the previous taps emptied two cells. It maps each
                // face key to the last column where that face was seen.
                var seen = new Dictionary<string, int>();
                string taps = null;
                // Only row 0 is scanned. The column loop stops after the first column whose face
                // repeats an earlier one.
                for (int col = 0; col < board.Columns && taps == null; col++)
                {
                    foreach (IItemAttachable item in board[0, col].GetItems<IItemAttachable>())
                    {
                        // Group and number joined as one key, so two items count as alike only
                        // when both parts agree.
                        string key = item.GetItemGroup() + "_" + item.GetItemNumber();
                        if (seen.ContainsKey(key))
                        {
                            // Holds the earlier column, then the current one, e.g. "2 5" for a
                            // face first seen in column 2 and again in column 5.
                            taps = seen[key] + " " + col;
                        }
                        seen[key] = col;
                    }
                }
                // No repeated face in row 0 means nothing is left to pair.
                if (taps == null)
                {
                    return;
                }
                // Splits the stored pair back into its two columns and taps both in row 0.
                Run("tap 0 " + taps.Split(' ')[0], "tap 0 " + taps.Split(' ')[1]);
            }
        }

        /// <summary>The first dog, both tutorials, then the map with the missions to submit.</summary>
        void PlayTutorials()
        {
            // Chooses the Beagle, confirms it and starts the first tutorial.
            Run("click Play", "click Beagle", "click Confirm", "click Play");
            Win();
            // Next leaves each tutorial's result and Close dismisses the reward popup. After the
            // second tutorial the game is on the map.
            Run("click Next", "click Close");
            Win();
            Run("click Next", "click Close");
        }

        /// <summary>The free pack of the shop: a rewarded video, then Receive.</summary>
        void FreePack()
        {
            // The rewarded video plays between BuyFree and OK. In J18 two calls raise coins from 0
            // to 200, so each pack gives 100.
            Run("click Packs", "click BuyFree", "click OK", "click ReceiveFree");
        }

        [Fact]
        public void J17_CountersFollowThePlayerAndALevelUpShowsTheDialogThenItsRewards()
        {
            // A fresh player starts at level 1 with no coins, diamonds or hints.
            Assert.Contains("Level 1 | next: level 2 | Coins 0 | Diamonds 0 | Hints 0", Screen());
            PlayTutorials();

            // Submitting both tutorial missions gives enough exp for level 2. The wait lets the
            // level-up dialog appear.
            Run("click Submit", "click Submit", "wait 6");
            Assert.Equal(2, Player.playerData.ExpLevel);
            Assert.Contains("popup DogDialogPopup: Buddy: | Level up! Well done!", Screen());
            // The data already says level 2 while the counter strip still shows level 1. The strip
            // changes only after the dialog closes.
            Assert.Contains("Level 1 | next: level 2", Screen());

            Run("click Close");
            Assert.Contains("Level 2 | next: level 3", Screen());
            Assert.Contains("popup RewardPopup: <Coin> | x50", Screen());
            // Taken while the 50-coin reward popup is still open, before closing it adds the
            // coins.
            int coins = Balance(ItemType.Coin);
            Run("click Close", "click Home");
            // The saved balance shows the coins were added and written once the popup closed.
            Assert.Equal(coins + 50, Saved(ItemType.Coin));
            // The 2 hints come from the second tutorial's reward.
            Assert.Contains("Level 2 | next: level 3 | Coins " + (coins + 50) + " | Diamonds 0 | Hints 2", Screen());
        }

        [Fact]
        public void J18_BuyingItemsTakesCoinsAddsItemsAndSavesWhileTheCoinsLast()
        {
            Run("click Shop");
            FreePack();
            FreePack();
            // Two free packs of 100 coins each give 200.
            Assert.Equal(200, Balance(ItemType.Coin));

            Run("click BuyItems");
            // With 200 coins the all-items bundle leaves 80, so it costs 120.
            Assert.Contains("popup BuyItemAllPopup: 80 coins left", Screen());
            Run("click BuyAll");
            // One each of Hint, Shuffle and TenSeconds, all persisted, and 200 - 120 = 80 coins.
            Assert.Equal(new[] { 80, 1, 1, 1 }, new[] { Saved(ItemType.Coin), Saved(ItemType.Hint), Saved(ItemType.Shuffle), Saved(ItemType.TenSeconds) });

            Run("click BuyItems");
            // 80 coins no longer cover the 120-coin bundle.
            Assert.Contains("BuyAll (disabled)", Screen());
            Run("click Close", "click BuyHints");
            Assert.Contains("popup BuyItemPopup: <Hint> | 60 coins", Screen());
            Run("click Pay");
            // 80 - 60 = 20 coins, and 1 + 2 = 3 hints, so one Pay buys two hints.
            Assert.Equal(new[] { 20, 3 }, new[] { Saved(ItemType.Coin), Saved(ItemType.Hint) });
            Assert.Contains("Coins 20 | Diamonds 0 | Hints 3", Screen());

            // With 20 coins a 60-coin Pay changes nothing, not even in memory.
            Run("click BuyHints", "click Pay", "click Close");
            Assert.Equal(new[] { 20, 3 }, new[] { Balance(ItemType.Coin), Balance(ItemType.Hint) });
        }

        [Fact]
        public void J19_AnUnpaidPackAddsNothingAPaidOneIsKeptThenReceived()
        {
            // Holds store purchases that are paid but not yet received.
            PlayerPurchase purchases = GameManager.instance.iapManager.playerPurchase;
            Run("click Shop", "click Packs", "click BuyStarter");
            // The store got the product request even though it did not go through.
            Assert.Equal("combo.starter", AppStore.Purchases[AppStore.Purchases.Count - 1]);
            // A purchase that did not go through leaves nothing kept.
            Assert.Equal(0, purchases.Count);
            Assert.Contains("popup AlertPopup: Purchase | The purchase did not go through.", Screen());
            Run("click Neutral");
            // The Neutral button closes the alert and returns to the pack list.
            Assert.Contains("buttons: Close, BuySmall, BuyStarter, BuyFree", Screen());

            // From here on the store approves purchases.
            AppStore.Approve = true;
            Run("click BuyStarter");
            // The approved product is kept until ReceiveStarter claims it.
            Assert.True(purchases.HasPurchase("combo.starter"));
            Assert.Contains("popup AlertPopup: Purchase Success", Screen());
            Run("click OK", "click ReceiveStarter");
            // Receiving consumes the kept purchase and adds 1000 coins and 5 hints.
            Assert.Equal(0, purchases.Count);
            Assert.Equal(new[] { 1000, 5 }, new[] { Saved(ItemType.Coin), Saved(ItemType.Hint) });

            FreePack();
            // The free pack is paid with a rewarded video, not a store purchase, so the kept count
            // stays 0 and coins go 1000 + 100 = 1100.
            Assert.Equal("rewardedVideo", AdNetwork.Shown[AdNetwork.Shown.Count - 1]);
            Assert.Equal(1100, Saved(ItemType.Coin));
            Assert.Equal(0, purchases.Count);
        }

        /// <summary>Spin after a video, Turn, and the reward shows once the wheel stops; returns the draw.</summary>
        BonusGenerator.BonusSetting Spin()
        {
            // Counted before Spin so the check can show that exactly one ad was shown.
            int videos = AdNetwork.Shown.Count;
            Run("click Spin");
            Assert.Equal(videos + 1, AdNetwork.Shown.Count);
            BonusGenerator.BonusSetting drawn = null;
            // Added after Spin opened the wheel, because FindObjectOfType needs the wheel present.
            // It captures the setting the wheel reports through onBonus.
            Object.FindObjectOfType<SpinWheel>().onBonus.AddListener((bonus, giftBox) => drawn = bonus);
            // The wait gives the wheel time to stop and the reward popup time to open.
            Run("click Turn", "wait 4");
            Assert.Contains("popup RewardPopup: <" + drawn.itemType + "> | x" + drawn.numItems, Screen());
            // One turn per video: the Turn button is disabled after it.
            Assert.Contains("Turn (disabled)", Screen());
            return drawn;
        }

        [Fact]
        public void J24_AVideoOpensTheWheelItsDrawIsGivenWhenTheRewardCloses()
        {
            bool shown = false;
            // Set when the reward queue reports its pending rewards shown.
            GameManager.instance.rewardManager.onPendingRewardsShown.AddListener(() => shown = true);
            BonusGenerator.BonusSetting drawn = Spin();
            // The draw is one of the wheel's own slices.
            Assert.Contains(drawn, Object.FindObjectOfType<SpinWheel>().bonusGenerator.bonusSettings);
            // The reward popup is still open, so the queue has not reported yet.
            Assert.False(shown);

            // Read before closing, because the draw is added and saved only when the reward popup
            // closes.
            int before = Balance(drawn.itemType);
            Run("click Close");
            Assert.Equal(before + drawn.numItems, Saved(drawn.itemType));
            Assert.True(shown);
        }

        [Fact]
        public void TheWheelsGiftBoxSliceGivesADrawFromTheGiftBox()
        {
            // Changes the wheel inside the spin button's popup prefab, searched with inactive
            // children included, before Spin opens it.
            SpinWheel wheel = Object.FindObjectOfType<SpinButtonUI>().popupPrefab.GetComponentsInChildren<SpinWheel>(true)[0];
            foreach (BonusGenerator.BonusSetting slice in wheel.bonusGenerator.bonusSettings)
            {
                // Weight 1 for the BonusItem slice and 0 for every other, so the wheel lands on
                // the gift box.
                slice.weight = slice.itemType == ItemType.BonusItem ? 1 : 0;
            }
            BonusGenerator.BonusSetting drawn = Spin();
            // The reported draw comes from the gift box's generator, not from the wheel's slices.
            Assert.Contains(drawn, wheel.giftboxBonusGenerator.bonusSettings);

            int before = Balance(drawn.itemType);
            Run("click Close");
            // Checked in memory only, unlike J24, which checks the saved balance.
            Assert.Equal(before + drawn.numItems, Balance(drawn.itemType));
        }

        [Fact]
        public void J25_AnAdInsideItsWindowSkipsAMissionsWait()
        {
            // Interstitials for waits of 1-10 s, rewarded videos for 11-20 s.
            BrainCloudServer.Queue("LoadGlobalConfig", "{\"status\":200,\"data\":{\"response\":{\"scriptSuccess\":true,\"scriptReturn\":{"
                + "\"a\":{\"name\":\"ad_to_play_max_waiting\",\"value\":\"10\"}}}}}");
            PlayTutorials();
            // Submitting a tutorial mission brings missions 3 and 4.
            Run("click Submit");
            PlayNowWithAd[] rows = Object.FindObjectsOfType<PlayNowWithAd>();
            // Rows come out as missions 3 then 4. Their waits fall in the two bands set up above.
            Assert.Equal(new[] { 3, 4 }, System.Array.ConvertAll(rows, row => row.missionScore.mission.id));
            Assert.InRange(rows[0].missionScore.SecondsToReady, 1, 10);
            Assert.InRange(rows[1].missionScore.SecondsToReady, 11, 20);
            Assert.Contains("WatchAd, WatchAd", Screen());

            // The first WatchAd clears mission 4's longer wait with a rewarded video.
            Run("click WatchAd");
            Assert.Equal("rewardedVideo", AdNetwork.Shown[AdNetwork.Shown.Count - 1]);
            Assert.Equal(0, rows[1].missionScore.SecondsToReady);
            Assert.True(rows[1].playButton.interactable);
            // The second WatchAd clears mission 3's shorter wait with the interstitial, logged as
            // video.
            Run("click WatchAd");
            Assert.Equal("video", AdNetwork.Shown[AdNetwork.Shown.Count - 1]);
            Assert.Equal(0, rows[0].missionScore.SecondsToReady);
            Assert.True(rows[0].playButton.interactable);
            Assert.DoesNotContain("WatchAd", Screen());
            // Loads PlayerProgress to check that the zero waits of both ready missions were saved.
            var saved = new PlayerProgress();
            saved.Load();
            Assert.All(saved.GetReadyMissions(2), mission => Assert.Equal(0, mission.SecondsToReady));
        }

        [Fact]
        public void J26_RewardsShowOneAtATimeOnlyPendingOnesAreAddedThenTheQueueSaysItIsEmpty()
        {
            // A milestone without thresholds is completed at once.
            BrainCloudServer.Gamification = "{\"achievements\":[{\"achievementId\":\"first_win\","
                + "\"title\":\"First win\",\"description\":\"Win a level\",\"imageUrl\":\"\"}],\"milestones\":[{\"id\":\"m1\",\"title\":\"First\","
                + "\"description\":\"\",\"category\":\"play\",\"status\":\"UNSATISFIED\",\"rewards\":{\"achievement\":\"first_win\",\"currency\":{\"BasicCoin\":30}}}]}";
            RewardManager rewards = GameManager.instance.rewardManager;
            // shown counts reports that the queue is empty, and closed counts popups closed
            // through rewardOpener.
            int shown = 0, closed = 0;
            rewards.onPendingRewardsShown.AddListener(() => shown++);
            rewards.rewardOpener.onPopupClosed.AddListener(() => closed++);

            // The server's milestone: its achievement, then its coins, which the server granted itself. The match
            // waits for the queue.
            Run("click Play", "click Beagle", "click Confirm", "click Play");
            Assert.Contains("popup AchievementRewardPopup: First win | Win a level\n  buttons: Close, Facebook, Twitter\ntexts", Screen());
            Run("click Close");
            Assert.Contains("popup RewardPopup: <Coin> | x30\n  buttons: Close\ntexts", Screen());
            // With the second popup still open, the queue has not reported and no game has
            // started.
            Assert.Equal(0, shown);
            Assert.Null(Object.FindObjectOfType<GamePlayManager>().game);
            Run("click Close");
            // After the last popup closes there is one empty-queue report and one closed event.
            Assert.Equal(new[] { 1, 1 }, new[] { shown, closed });
            Assert.False(rewards.RewardShowing);
            // The 30 coins shown are not added to the local balance.
            Assert.Equal(0, Balance(ItemType.Coin));
            // The match starts only once the queue is empty.
            Assert.NotNull(Object.FindObjectOfType<GamePlayManager>().game);
            var saved = new PlayerGamification();
            saved.Load();
            // Loads the saved gamification to check that every milestone is achieved.
            Assert.All(saved.Milestones, milestone => Assert.True(milestone.achieved));

            // The tutorial's reward is the player's: it is added when its popup closes.
            Win();
            // Read before Next opens the tutorial's reward popup.
            int coins = Balance(ItemType.Coin);
            Run("click Next");
            Assert.Contains("popup RewardPopup: <Coin> | x20", Screen());
            // Unchanged while that popup is open.
            Assert.Equal(coins, Balance(ItemType.Coin));
            Run("click Close");
            // 20 coins added and saved once the popup closed.
            Assert.Equal(coins + 20, Saved(ItemType.Coin));

            // The milestone's achievement given again is not shown again, and the queue goes on to the next reward.
            var achievement = new Reward { rewardType = Reward.RewardType.Achievement, achievementName = "first_win" };
            // Queued through the static AddRewards: the repeated achievement, then 5 coins.
            RewardManager.AddRewards(new[] { achievement, new Reward { rewardType = Reward.RewardType.Items, itemType = ItemType.Coin, amount = 5 } }, false, 0);
            Assert.DoesNotContain("AchievementRewardPopup", Screen());
            Assert.Contains("popup RewardPopup: <Coin> | x5", Screen());
        }

        [Fact]
        public void ASingleServerRewardSaysTheQueueIsEmptyOnlyOnceItIsClosed()
        {
            BrainCloudServer.Gamification = "{\"achievements\":[{\"achievementId\":\"first_win\",\"title\":\"First win\",\"description\":\"Win a level\","
                + "\"imageUrl\":\"\"}],\"milestones\":[{\"id\":\"m1\",\"title\":\"First\",\"description\":\"\",\"category\":\"play\",\"status\":\"UNSATISFIED\","
                + "\"rewards\":{\"achievement\":\"first_win\"}}]}";
            // Counts the queue's empty reports for a milestone whose only reward is an
            // achievement.
            int shown = 0;
            GameManager.instance.rewardManager.onPendingRewardsShown.AddListener(() => shown++);

            Run("click Play", "click Beagle", "click Confirm", "click Play");
            Assert.Contains("popup AchievementRewardPopup: First win", Screen());
            // A lone reward on screen does not yet count as the queue being empty.
            Assert.Equal(0, shown);
            Run("click Close");
            // After Close the queue reports once and the match starts.
            Assert.Equal(1, shown);
            Assert.NotNull(Object.FindObjectOfType<GamePlayManager>().game);
        }
    }
}
