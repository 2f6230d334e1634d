/*
 * Builds the club scene: camera and music from Common, a Home button, a tagged ScreenCanvas root,
 * and the companions list and gallery on the canvas. Row, card and popup templates are built under
 * a separate holder and handed to the two UIs through their prefab fields, sharing one
 * DogBreedSetting and one DogShoppingConfig. DogCard calls itself once to make the unlock effect
 * card, and Build.Wake runs last, after every field is assigned.
 */
using IxroMex.Config;
using IxroMex.Graphics;
using IxroMex.UI;
using Ricimi;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static partial class Scenes
    {
        /// <summary>
        /// The dog club: the player's dogs, whose toggles pick the active one, and the card gallery: the player's own
        /// dogs, then the cards, locked ones played as challenges (one by one, or a random one).
        /// </summary>
        public static void Club()
        {
            GameObject canvas = Build.Canvas();
            // Holder for the templates: the rows, cards and popups below are built under it, not
            // on the canvas.
            GameObject prefabs = Build.Holder(null);
            Common();
            SceneButton(canvas, "Home", "HomeScene");
            // A root separate from the canvas, carrying the ScreenCanvas tag as well as the name.
            Build.Root("ScreenCanvas").tag = "ScreenCanvas";
            // One breed setting for companion rows and my-dog cards, and one shop config for every
            // dog card.
            DogBreedSetting breeds = GameData.DogBreeds(prefabs);
            DogShoppingConfig dogs = GameData.DogShop();

            var companions = Build.Add<PlayerCompanionsUI>(canvas, "Companions");
            companions.gameObject.AddComponent<ToggleGroup>();
            // Rows go under a named child with a RectTransform, not onto the list object.
            companions.contentHolder = Build.Child(companions.gameObject, "Dogs").AddComponent<RectTransform>();
            companions.activeItemPrefab = Companion(prefabs, breeds);
            companions.emptyItemPrefab = Build.Add<CompanionEmptyItem>(prefabs, "EmptySlot").gameObject;

            var gallery = Build.Add<GalleryUI>(canvas, "Gallery");
            gallery.dogCardConfig = GameData.DogCards();
            gallery.contentHolder = Build.Child(gallery.gameObject, "Cards").AddComponent<RectTransform>();
            gallery.itemWidth = 300;
            // The ScrollRect given to ScrollToAnimation is added to the same gallery object.
            var scroll = gallery.gameObject.AddComponent<ScrollToAnimation>();
            scroll.scrollRect = gallery.gameObject.AddComponent<ScrollRect>();
            scroll.changeAnimationSmooth = 10;
            // The gallery's own PlayScene transition sits next to the PlayRandom button below;
            // each locked card also has one of its own.
            gallery.gameObject.AddComponent<SceneTransition>().scene = "PlayScene";
            gallery.myDogItemPrefab = MyDogCard(prefabs, breeds);
            // The effect is a second DogCard built with no effect, so it gets no opener, ShowCard
            // or photo button, and the nesting stops after one level.
            gallery.itemPrefab = DogCard(prefabs, "Card", dogs, DogCard(prefabs, "UnlockEffect", dogs, null)).gameObject;
            gallery.lockedItemPrefab = LockedCard(prefabs);
            Build.Button(gallery.gameObject, "PlayRandom", gallery.PlayRandomCard);
            Build.Wake();
        }

        /// <summary>A row of the dog list: its toggle, captioned with the dog's name, makes it the active dog.</summary>
        static GameObject Companion(GameObject prefabs, DogBreedSetting breeds)
        {
            var item = Build.Add<CompanionActiveItem>(prefabs, "CompanionItem");
            item.dogBreedSetting = breeds;
            item.dogHolder = Build.Child(item.gameObject, "DogHolder").transform;
            item.activeToggle = Build.Add<Toggle>(item.gameObject, "Active");
            item.activeToggle.onValueChanged.AddListener(item.UpdateActiveDog);
            // The name label sits under the Active toggle and is its caption: "click Rex" flips
            // the toggle of a dog named Rex, and Show lists it as Active "Rex" [on] or [off].
            item.nameText = Build.Label(item.activeToggle.gameObject, "Name");
            item.genderIndicator = Gender(item.gameObject);
            return item.gameObject;
        }

        /// <summary>
        /// Used both for companion rows (genderIndicator) and for my-dog cards (maleIndicator).
        /// </summary>
        static StateSwapper Gender(GameObject parent)
        {
            var gender = Build.Label(parent, "Gender").gameObject.AddComponent<TextSwapper>();
            gender.enabledText = "male";
            gender.disabledText = "female";
            return gender;
        }

        static GameObject MyDogCard(GameObject prefabs, DogBreedSetting breeds)
        {
            var card = Build.Add<MyDogCardItem>(prefabs, "MyDogCard");
            card.dogBreedSetting = breeds;
            card.dogHolder = Build.Child(card.gameObject, "DogHolder").transform;
            card.breedText = Build.Label(card.gameObject, "Breed");
            card.nameText = Build.Label(card.gameObject, "Name");
            card.maleIndicator = Gender(card.gameObject);
            ShareButton(card, prefabs);
            PhotoButton(card.gameObject, card.OnTakingPicture);
            return card.gameObject;
        }

        /// <summary>An unlocked card: breed and sizes; its highlight plays the effect card on the screen canvas.</summary>
        static DogCardItem DogCard(GameObject prefabs, string name, DogShoppingConfig dogs, DogCardItem effect)
        {
            var card = Build.Add<DogCardItem>(prefabs, name);
            // The Animator comes with the AnimationTrigger used as highlightTrigger; effect cards
            // get both too.
            card.gameObject.AddComponent<Animator>();
            card.highlightTrigger = card.gameObject.AddComponent<AnimationTrigger>();
            card.dogImage = Build.Add<Image>(card.gameObject, "Picture");
            card.breedText = Build.Label(card.gameObject, "Breed");
            card.heightInfoText = Build.Label(card.gameObject, "Height");
            card.weightInfoText = Build.Label(card.gameObject, "Weight");
            card.dogBreedConfig = dogs;
            // Only cards built with an effect get the app card opener and the ShowCard and photo
            // buttons.
            if (effect != null)
            {
                card.unlockEffectPrefab = effect.gameObject;
                card.appCardOpener = Build.Opener<AppCardOpener>(card.gameObject, "AppCard", AppCard(prefabs));
                // ShowCard carries two actions: opening the app card popup and the card's
                // OnShowAppCard.
                Build.Button(card.gameObject, "ShowCard", card.appCardOpener.OpenPopup, card.OnShowAppCard);
                PhotoButton(card.gameObject, card.OnTakingPicture);
            }
            return card;
        }

        static UnlockedDogAppCard AppCard(GameObject prefabs)
        {
            // Built under the template holder like the other popups, with the card's picture,
            // breed and size labels.
            var popup = Build.Popup<UnlockedDogAppCard>(prefabs, "UnlockedDogAppCard");
            popup.dogImage = Build.Add<Image>(popup.gameObject, "Picture");
            popup.breedText = Build.Label(popup.gameObject, "Breed");
            popup.heightInfoText = Build.Label(popup.gameObject, "Height");
            popup.weightInfoText = Build.Label(popup.gameObject, "Weight");
            return popup;
        }

        /// <summary>A locked card: Play, captioned with its level, starts its challenge.</summary>
        static GameObject LockedCard(GameObject prefabs)
        {
            var card = Build.Add<GalleryCardItem>(prefabs, "LockedCard");
            card.gameObject.AddComponent<Animator>();
            card.highlightTrigger = card.gameObject.AddComponent<AnimationTrigger>();
            card.dogImage = Build.Add<Image>(card.gameObject, "Picture");
            // Each locked card has its own PlayScene transition; Play carries card.OnPlay and this
            // transition's PerformTransition.
            var play = card.gameObject.AddComponent<SceneTransition>();
            play.scene = "PlayScene";
            // The Level label is a child of Play, so it is Play's caption and a locked card can be
            // clicked by its level name.
            card.levelName = Build.Label(Build.Button(card.gameObject, "Play", card.OnPlay, play.PerformTransition).gameObject, "Level");
            return card.gameObject;
        }
    }
}
