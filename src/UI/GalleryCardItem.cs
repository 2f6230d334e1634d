/*
 * Base gallery card that shows a dog card's thumbnail and difficulty label, plays a highlight
 * animation and sound, and sets up that card's mission as the playing mission. ShowItem stores the
 * card and unlock level, and CardId and OnPlay read them, so ShowItem must be called first.
 * Subclasses extend ShowItem and Hightlight.
 */
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Graphics;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI {

    public class GalleryCardItem : MonoBehaviour {
        public Image dogImage;
        public Text levelName;
        public AnimationTrigger highlightTrigger;
        public AudioSource highlightSound;
        protected DogCardConfig.DogCard card;
        protected DogCardConfig.UnlockLevel unlockLevel;

        // Card Id
        public string CardId {
            // Reads the card stored by ShowItem, so before ShowItem has run there is no card to
            // read from.
            get { return card.id; }
        }

        // Base process of showing item unlock and locked
        virtual public void ShowItem(DogCardConfig.DogCard card, DogCardConfig.UnlockLevel unlockLevel) {
            this.card = card;
            this.unlockLevel = unlockLevel;
            dogImage.sprite = card.thumbnail;
            if (levelName) {
                // Only "class1", "class2" and "class3" set a label; any other unlock level leaves
                // the text as it was.
                switch (card.unlockLevel) {
                    case "class1":
                        levelName.text = "Easy";
                        break;
                    case "class2":
                        levelName.text = "Medium";
                        break;
                    case "class3":
                        levelName.text = "Hard";
                        break;
                }
            }
        }

        // Hightlight card with animation
        virtual public void Hightlight() {
            // The trigger and sound are optional, so a card prefab may leave either one unset.
            if (highlightTrigger) {
                highlightTrigger.Trigger();
            }
            if (highlightSound) {
                highlightSound.Play();
            }
        }

        public void OnPlay() {
            GameProgressManager progressManater = GameManager.instance.progressManager;
            MissionData missionData = new MissionData();
            // The id of -1 marks a card-driven mission, not an entry from the regular mission
            // list.
            missionData.id = -1;        // Default mission since there are playing cards missions
            missionData.difficulty = MissionDifficulty.ClassicLimit;
            missionData.levelConfig = unlockLevel.config;
            missionData.stage = unlockLevel.playingStage;
            // Builds the same mission data as GalleryUI.PlayCard but does not start a scene
            // transition.
            progressManater.PlayingMission = new MissionScore(missionData);
            progressManater.PlayingCardId = card.id;
        }
    }
}
