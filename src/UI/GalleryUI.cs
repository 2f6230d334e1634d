/*
 * Builds the dog gallery as a horizontal strip: first a card for each of the player's dogs, then
 * one card per configured dog card, using the unlocked or locked prefab. Only the dog-card items
 * are kept in the items list, so numMyDogs is the offset that turns a list index into a slot
 * position in the strip. Scrolling converts that slot into a normalized position for
 * ScrollToAnimation, and its completion callback chains highlighting and, for a random pick,
 * playing. Playing a card sets the mission data on the progress manager and then runs the scene
 * transition.
 */
using System.Collections.Generic;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Graphics;
using IxroMex.Utils;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace IxroMex.UI {

    public class GalleryUI : MonoBehaviour {
        public DogCardConfig dogCardConfig;
        public GameObject myDogItemPrefab;
        public GameObject itemPrefab;
        public GameObject lockedItemPrefab;
        public Transform contentHolder;
        public float itemWidth;
        public Text categoryTitleText;
        public AnimatedButton nextCategoryButton;
        public AnimatedButton prevCategoryButton;

        /// <summary>
        /// Unused by the code shown.
        /// </summary>
        private int currentCategoryIndex;
        private List<GalleryCardItem> items;
        private ScrollToAnimation scrollAnimation;
        private Ricimi.SceneTransition sceneTransition;
        /// <summary>
        /// Count of my-dog cards placed before the dog cards; set in Start and used by ScrollToCard
        /// to offset positions.
        /// </summary>
        private int numMyDogs;

        // Awake is called when the script instance is being loaded.
        private void Awake() {
            scrollAnimation = GetComponent<ScrollToAnimation>();
            sceneTransition = GetComponent<Ricimi.SceneTransition>();
        }

        // Start is called before the first frame update
        private void Start() {
            items = new List<GalleryCardItem>();

            // Create first item which represents my dog, and should not be in holder
            numMyDogs = 0;
            // My-dog cards go into the same content holder but stay out of the items list, so
            // CardId lookups never match them.
            foreach (DogData dog in GameManager.instance.companionsManager.companions.Dogs) {
                // Create card
                GameObject itemObject = Instantiate(myDogItemPrefab);
                itemObject.transform.SetParent(contentHolder, false);
                MyDogCardItem item = itemObject.GetComponent<MyDogCardItem>();
                item.ShowItem(dog);
                numMyDogs += 1;
            }

            // Create cards
            foreach (DogCardConfig.DogCard card in dogCardConfig.cardSettings) {
                AddItem(card, GameManager.instance.playerManager.playerCollectibles);
            }

            // First layout hack: set content panel size
            RectTransform contentPanelTransform = (RectTransform)contentHolder;
            // Each slot is itemWidth wide; for example, 2 dogs and 10 cards at a width of 300 give
            // a strip 3600 wide.
            contentPanelTransform.sizeDelta = new Vector2((numMyDogs + items.Count) * itemWidth, contentPanelTransform.sizeDelta.y);

            // Review action from eg. share screenshot
            string actionFromScreenshot = ExPlayerPrefs.GetStringAndRemove(".Scene.InitAction");
            // Accepts only values with the "PlayingCard|" prefix; the rest of the string is the
            // card id to scroll to and highlight.
            if (actionFromScreenshot != null && actionFromScreenshot.StartsWith("PlayingCard|")) {
                string cardId = actionFromScreenshot.Substring("PlayingCard|".Length);
                ScrollToCard(cardId, () => HighlightCard(cardId));
            }
        }

        private void AddItem(DogCardConfig.DogCard card, PlayerCollectibles collectibles) {
            // Create item from corresponded prefab depends on collective data
            GameObject itemObject;
            // Unlock state picks the prefab; both prefabs must carry a GalleryCardItem for the
            // next step to work.
            if (collectibles.IsCardUnlocked(card.id)) {
                itemObject = Instantiate(itemPrefab);
            } else {
                itemObject = Instantiate(lockedItemPrefab);
            }

            // Show item
            itemObject.transform.SetParent(contentHolder, false);
            GalleryCardItem item = itemObject.GetComponent<GalleryCardItem>();
            item.ShowItem(card, dogCardConfig.GetUnlockLevel(card.unlockLevel));
            items.Add(item);
        }

        // Scroll to card
        private void ScrollToCard(string id, UnityAction callback) {
            // If no card has this id, nothing scrolls and the callback is never called.
            for (int i = 0; i < items.Count; i++) {
                if (items[i].CardId == id) {
                    // Targets the centre of the card's slot across all slots; for example, with 2
                    // dogs, 10 cards and i = 3, the result is (5 + 0.5) / 12 ≈ 0.458.
                    float position = ((float)(numMyDogs + i) + 0.5f) / (numMyDogs + items.Count);
                    scrollAnimation.ScrollTo(position, callback);
                    break;
                }
            }
        }

        public void PlayRandomCard() {
            PlayerCollectibles collectibles = GameManager.instance.playerManager.playerCollectibles;
            List<string> cardIds = new List<string>();
            foreach (DogCardConfig.DogCard card in dogCardConfig.cardSettings) {
                // Only still-locked cards are candidates for a random play.
                if (!collectibles.IsCardUnlocked(card.id)) {
                    cardIds.Add(card.id);
                }
            }
            if (cardIds.Count > 0) {
                string chosenCard = cardIds.RandomItem();
                // Scroll to the item, highlight it, and play
                ScrollToCard(chosenCard, () => {
                    HighlightCard(chosenCard);
                    // The half-second delay lets the highlight show before the scene transition
                    // starts.
                    this.Invoke(() => PlayCard(chosenCard), 0.5f);
                });
            } else {
                PopupManager.MessagePoup("No more cards", "No more cards to play. Please check back in next update.", "Dismiss");
            }
        }

        // Highlight card
        public void HighlightCard(string cardId) {
            foreach (GalleryCardItem item in items) {
                if (item.CardId == cardId) {
                    item.Hightlight();
                    break;
                }
            }
        }

        // Play mission card
        public void PlayCard(string cardId) {
            // Get data
            DogCardConfig.DogCard card = dogCardConfig[cardId];
            DogCardConfig.UnlockLevel unlockLevel = dogCardConfig.GetUnlockLevel(card.unlockLevel);
            GameProgressManager progressManater = GameManager.instance.progressManager;
            MissionData missionData = new MissionData();
            missionData.id = -1;        // Default mission since there are playing cards missions
            missionData.difficulty = MissionDifficulty.ClassicLimit;
            missionData.levelConfig = unlockLevel.config;
            missionData.stage = unlockLevel.playingStage;
            progressManater.PlayingMission = new MissionScore(missionData);
            progressManater.PlayingCardId = card.id;

            // Transit to game
            sceneTransition.PerformTransition();
        }
    }
}
