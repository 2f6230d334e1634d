/*
 * Popup card for a dog. The picture and breed come from the DogCard, while the height and weight
 * ranges come from the shopping DogSetting, formatted to one decimal, for example "20.0 - 35.5
 * cm".
 */
using IxroMex.Config;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class UnlockedDogAppCard : Popup
    {
        public Image dogImage;
        public Text breedText;
        public Text heightInfoText;
        public Text weightInfoText;
        public string heightInfoFormat = "{0:f1} - {1:f1} cm";
        public string weightInfoFormat = "{0:f1} - {1:f1} kg";

        public void ShowItem(DogCardConfig.DogCard card, DogShoppingConfig.DogSetting dogSetting)
        {
            dogImage.sprite = card.thumbnail;
            breedText.text = card.breed;
            heightInfoText.text = string.Format(heightInfoFormat, dogSetting.height.min, dogSetting.height.max);
            weightInfoText.text = string.Format(weightInfoFormat, dogSetting.weight.min, dogSetting.weight.max);
        }
    }
}
