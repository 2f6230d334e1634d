/*
 * Fills a reward popup from one Achievement and lets the player share it. ShowReward must run
 * before either share method, since both read the achievement it stores.
 */
namespace IxroMex.UI
{
    using IxroMex.BackEnd;
    using IxroMex.Config;
    using IxroMex.Graphics;
    using UnityEngine;
    using UnityEngine.UI;

    public class AchievementRewardPopup : Popup
    {
        public Text titleText;
        public Text descriptionText;

        public ImageLoader achievementImage;
        public SpritesSetting achievementIcons;

        private Achievement achievement;

        public void ShowReward(Achievement achievement)
        {
            this.achievement = achievement;

            this.titleText.text = achievement.title;
            this.descriptionText.text = achievement.description;
            
            // A bundled sprite set keyed by the achievement id is preferred, and only its first
            // sprite is used; the image is downloaded from imageUrl only when that set is null or
            // empty.
            Sprite[] achievementSprites = this.achievementIcons.GetSprites(achievement.id);
            if (achievementSprites == null || achievementSprites.Length == 0)
                achievementImage.LoadImage(achievement.imageUrl);
            else
                achievementImage.image.sprite = achievementSprites[0];
        }

        public void ShareFacebook()
        {
            GameManager.instance.socialManager.FacebookShare(
                this.achievement.title, this.achievement.description, this.achievement.imageUrl);
        }

        public void ShareTwitter()
        {
            GameManager.instance.socialManager.TweetShare(
                "I got this achievement: " + this.achievement.title, "Play APP_NAME APP_URL", this.achievement.imageUrl);
        }
    }
}
