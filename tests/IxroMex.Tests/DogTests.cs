/*
 * Drives the example game from end to end with typed commands such as click, tap, wait and show.
 * It then checks the printed screen, the live scene objects and what the save files hold. The
 * journeys cover choosing and switching the active dog, buying a dog with diamonds, the dog's
 * dialogue and its hiding during pauses, unlocking a card by winning a challenge, and picking a
 * random card. Saved loads a new PersistentData from disk, so its asserts check what was stored.
 * Win and Pair clear a one-row board by tapping pairs of tiles with the same face.
 */
using System.Collections.Generic;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.Graphics;
using IxroMex.UI;
using SpriterDotNetUnity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace IxroMex.Tests
{
    public class DogTests : GameTest
    {
        /// <summary>
        /// A shortcut to the running game's player manager, used to grant diamonds and unlock cards
        /// directly.
        /// </summary>
        static PlayerManager Player => GameManager.instance.playerManager;

        static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

        /// <summary>What the save holds.</summary>
        static T Saved<T>() where T : PersistentData, new()
        {
            // A new instance is filled by Load, so the result comes from the save folder and not
            // from the objects the game is holding.
            var saved = new T();
            saved.Load();
            return saved;
        }

        /// <summary>Taps pairs of like items until the one-row board is clear.</summary>
        void Win()
        {
            // Pair is looked up again after each pair of taps because the board has changed; the
            // loop ends when no two faces match, and the final wait lets the win play out.
            for (List<int> pair = Pair(); pair != null; pair = Pair())
            {
                Run("tap 0 " + pair[0], "tap 0 " + pair[1]);
            }
            Run("wait 2");
        }

        static List<int> Pair()
        {
            Board board = Find<GamePlayManager>().game.board;
            var seen = new Dictionary<string, int>();
            for (int col = 0; col < board.Columns; col++)
            {
                List<IItemAttachable> items = board[0, col].GetItems<IItemAttachable>();
                // The face is the first item's group joined to its number, and an empty cell gives
                // null and is skipped. For example, faces X1, Y2, X1 in columns 0 to 2 return
                // columns 0 and 2.
                string face = items.Count > 0 ? items[0].GetItemGroup() + items[0].GetItemNumber() : null;
                // The first repeated face returns the column where it was first seen and the
                // current column.
                if (face != null && seen.ContainsKey(face))
                {
                    return new List<int> { seen[face], col };
                }
                if (face != null)
                {
                    seen[face] = col;
                }
            }
            return null;
        }

        [Fact]
        public void J20_ChooseTheFirstDogThenSwitchTheActiveDog()
        {
            Run("click Play", "click Male", "click Corgi");
            // A name made only of spaces leaves Confirm disabled, and the command output says so.
            Find<DogSetupPopup>().dogNameField.text = "  ";
            Assert.Contains("Confirm is disabled", Run("click Confirm"));
            Find<DogSetupPopup>().dogNameField.text = "Bella";
            Run("click Confirm", "wait 3");
            DogData first = Saved<PlayerCompanions>().ActiveDog;
            // The first dog is saved with the id "first-dog" and the chosen breed, name and
            // gender.
            Assert.Equal(("first-dog", DogBreed.Corgi, "Bella", true), (first.id, first.breed, first.name, first.male));
            Assert.Contains("(Corgi dog)", Screen());

            // A second dog, as the shop would add it; the list's toggle makes it the active one.
            GameManager.instance.companionsManager.companions.AddDog(new DogData { id = "rex", breed = DogBreed.Poodle, name = "Rex" });
            // Picking Rex in the club list makes it the active dog in the save, and Home then
            // shows the Poodle.
            Run("click Club", "click Rex");
            Assert.Equal("rex", Saved<PlayerCompanions>().ActiveDog.id);
            Run("click Home", "wait 3");
            Assert.Contains("(Poodle dog)", Screen());
            Run("click Play");
            Assert.Equal("PlayScene", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void J21_BuyADogInTheDogShop()
        {
            Run("click Play", "click Beagle", "click Confirm", "click Shop");
            Assert.Contains("Buy \"Corgi\" (disabled)", Screen());
            // With no diamonds, clicking a dog opens NotEnoughCoinsPopup; once 3 diamonds are
            // granted, the buy popup opens instead.
            Assert.Contains("popup NotEnoughCoinsPopup", Run("click Beagle", "show"));
            Player.UpdateInventory(ItemType.Diamond, 3);
            Run("click Close", "click Beagle");
            Find<DogBuyPopup>().dogNameField.text = "";
            // An empty name is refused with a message that must be dismissed with OK before the
            // next attempt.
            Assert.Contains("Please name your dog.", Run("click BuyByDiamonds", "show"));
            Run("click OK");
            Find<DogBuyPopup>().dogNameField.text = "Lucky";
            Run("click Male", "click BuyByDiamonds");

            // Of the 3 diamonds granted, 1 remains in the save after the purchase.
            Assert.Equal(1, Saved<PlayerState>().GetInventory(ItemType.Diamond).balance);
            PlayerCompanions saved = Saved<PlayerCompanions>();
            // The bought dog is second in the saved list and gets a new id that is not empty, and
            // buying it leaves the active dog unchanged.
            DogData bought = new List<DogData>(saved.Dogs)[1];
            Assert.Equal((DogBreed.Beagle, "Lucky", true), (bought.breed, bought.name, bought.male));
            Assert.False(string.IsNullOrEmpty(bought.id) || bought.id == "first-dog");
            Assert.Equal("first-dog", saved.ActiveDog.id);
        }

        [Fact]
        public void J22_TheDogTalksComesAndGoesAndThePlayDogFollowsTheMatch()
        {
            // Entering the Easy challenge shows the dog's dialogue in two steps, and closing the
            // second step leads to the playing inventory popup before Start.
            Run("click Play", "click Beagle", "click Confirm", "click Club", "click Easy", "wait 6");
            Assert.Contains("popup DogDialogPopup: Buddy: | A challenge! Win it with three stars to unlock the card.", Screen());
            Run("click Next", "wait 4");
            Assert.Contains("popup DogDialogPopup: Buddy: | Bring the items you want to use.", Screen());
            Assert.Contains("popup PlayingInventoryPopup", Run("click Close", "show"));
            Run("click Start");
            var dog = Find<DogNPCBehaviour>();
            GameObject art = dog.GetComponentInChildren<SpriterDotNetBehaviour>().gameObject;
            Run("click SummonDog");
            // Summoning sets the dog's path speed to its superSonic value and starts the summon
            // action.
            Assert.Equal(dog.superSonic, dog.movement.vantagePath.Speed);
            Assert.True(dog.summonAction.actionStarted);

            // While the game is paused, an ActiveDog object exists and the Spriter art is hidden;
            // resuming removes that object and shows the art again.
            Run("click Pause", "wait 3");
            Assert.NotNull(Find<ActiveDog>());
            Assert.False(art.activeSelf);
            Run("click Resume", "wait 3");
            Assert.Null(Find<ActiveDog>());
            Assert.True(art.activeSelf);

            // A pause within a second of resuming keeps the dog hidden.
            GameEventManager events = GameManager.instance.eventManager;
            // A resume followed at once by a pause tests the rule stated above, and a second
            // resume then brings the art back after the wait.
            events.OnGameResume(this, new GameResumeEvent());
            events.OnGamePause(this, new GamePauseEvent("Pause"));
            Run("wait 2");
            Assert.False(art.activeSelf);
            events.OnGameResume(this, new GameResumeEvent());
            Run("wait 2");
            Assert.True(art.activeSelf);

            // Waiting out the clock ends the level in GameOverPopup, where the dog is hidden just
            // as it is during a pause.
            Run("wait 60");
            Assert.Contains("popup GameOverPopup", Screen());
            Assert.NotNull(Find<ActiveDog>());
            Assert.False(art.activeSelf);
        }

        [Fact]
        public void J23_AThreeStarChallengeUnlocksItsCardInTheGallery()
        {
            Run("click Play", "click Beagle", "click Confirm", "click Club");
            // Both challenges can be played before the win; afterwards Easy's play entry is gone
            // and a ShowCard entry appears.
            Assert.Contains("Play \"Easy\", Play \"Medium\"", Screen());
            Run("click Easy", "wait 6", "click Next", "wait 4", "click Close", "click Start");
            // Win depends on the Easy board being a single row of pairs.
            Win();
            Assert.Contains("Card unlocked!", Run("show", "click Next"));

            Assert.True(Saved<PlayerCollectibles>().IsCardUnlocked("beagle-1"));
            Assert.Equal("ClubScene", SceneManager.GetActiveScene().name);
            Assert.DoesNotContain("Play \"Easy\"", Screen());
            Assert.Contains("ShowCard", Screen());
            // The gallery's card item has its Animator "Trigger" flag set for the newly unlocked
            // card.
            Assert.True(Find<GalleryUI>().contentHolder.GetComponentInChildren<DogCardItem>().GetComponent<Animator>().GetBool("Trigger"));
        }

        [Fact]
        public void ARandomCardIsALockedOneOrThereIsNone()
        {
            Run("click Play", "click Beagle", "click Confirm");
            // With beagle-1 unlocked, PlayRandom starts corgi-1; once that card is unlocked too,
            // the club scene stays open and reports that no cards are left.
            Player.playerCollectibles.UnlockDogCard("beagle-1");
            Run("click Club", "click PlayRandom", "wait 2");
            Assert.Equal("corgi-1", GameManager.instance.progressManager.PlayingCardId);

            Player.playerCollectibles.UnlockDogCard("corgi-1");
            SceneManager.LoadScene("ClubScene");
            Assert.Contains("No more cards to play.", Run("click PlayRandom", "show"));
            Assert.Equal("ClubScene", SceneManager.GetActiveScene().name);
        }
    }
}
