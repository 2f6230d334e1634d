/*
 * Card showing one mission's result. ShowMissionScore logs the mission id, then fills the mission
 * number, stage and difficulty names, and the stage's location icon. It also shows the achieved
 * stars and the experience and coin totals from the score.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.BackEnd;
using IxroMex.Config;

namespace IxroMex.UI
{
	/// <summary>
	/// Mission result app card.
	/// </summary>
    public class MissionResultAppCard : Popup
    {
        public CounterHolder missionCounter;
        public Graphics.RatingStars missionStars;
        public CounterHolder expCounter;
        public CounterHolder coinsCounter;
        public LocationIcons locationIcons;
        public IconHolder  locationHolder;
        public Text locationText;
        public Text difficultyText;
        
		public void ShowMissionScore( MissionScore missionScore )
        {
            Debug.Log("MissionResultAppCard - Show mission score: " + missionScore.mission.id);

            missionCounter.Value = missionScore.mission.id;
            // Stage and difficulty are shown by their enum names via ToString.
            locationText.text = missionScore.mission.stage.ToString();
            difficultyText.text =  missionScore.mission.difficulty.ToString();
            // Takes entry 0 of the stage's icon set, so each stage needs at least one icon.
            locationHolder.SetIcon( locationIcons[missionScore.mission.stage][0], null );
            missionStars.ShowStars(missionScore.AchievedStars);
            expCounter.Value = missionScore.TotalScore.expPoints;
            coinsCounter.Value = missionScore.TotalScore.coins;
        }
    }
}
