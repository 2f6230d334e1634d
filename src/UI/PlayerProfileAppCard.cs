/*
 * Profile card filled at Start from the player manager: display name, avatar loaded from the
 * picture URL, level, experience and statistics counters. It then shows up to maxDogs of the
 * player's companion dogs. The dogItem object is reused for the first dog and copies of it are
 * made for the rest. Each entry gets its breed's default image and the dog's name.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    /// <summary>
    /// UI script that show player profile app card 
    /// </summary>
    public class PlayerProfileAppCard : Popup
    {
        public ImageLoader avatarLoader;
        public Text nameText;
        public CounterHolder levelCounter;
        public CounterHolder expCounter;
        public CounterHolder starsCounter;
        public CounterHolder missionsCounter;
        public CounterHolder badgesCounter;
        public CounterHolder candiesCounter;
        public Config.DogShoppingConfig dogBreedConfig;
        public Transform dogsHolder;
        public GameObject dogItem;
        /// <summary>
        /// Caps the dog entries. With the default of 4, a player with 6 dogs sees only the first 4.
        /// </summary>
        public int maxDogs = 4;

        void Start()
        {
            var playerManager = GameManager.instance.playerManager;

            nameText.text = playerManager.playerProfile.DisplayName;
            avatarLoader.LoadImage(playerManager.playerProfile.PictureUrl);

            levelCounter.Value = playerManager.playerData.ExpLevel;
            expCounter.Value = playerManager.playerData.ExpPoints;
            starsCounter.Value = playerManager.playerData.Statistics.stars;
            missionsCounter.Value = playerManager.playerData.Statistics.completeMissions;
            badgesCounter.Value = playerManager.playerData.Statistics.collectedBadges;
            candiesCounter.Value = playerManager.playerData.Statistics.collectedCandy;

            // player dogs
            var playerCompanions = GameManager.instance.companionsManager.companions;

            int i = 0;
            foreach (var dog in playerCompanions.Dogs )
            {
                if (i >= maxDogs)
                    break;

                GameObject dogGO;

                // The first dog fills the dogItem template itself, so no blank template is left.
                // Later copies are cloned from it after that fill and then overwritten. With no
                // dogs the template is left untouched.
                if (i > 0)
                {
                    dogGO = Instantiate(dogItem);
                }
                else
                {
                    dogGO = dogItem;
                }

                // The breed enum's name is the key for the default image lookup.
                dogGO.GetComponent<Image>().sprite = dogBreedConfig.GetDefaultDogImage(dog.breed.ToString());
                dogGO.GetComponentInChildren<Text>().text = dog.name;
                // Passing false keeps each entry's local layout when it is placed under the
                // holder.
                dogGO.transform.SetParent(dogsHolder, false);
                ++i;
            }
        }
    }
}
