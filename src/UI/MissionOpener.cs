/*
 * Prepares a MissionPopup for a given MissionScore after the base opener creates it. It shows the
 * mission, then fetches the level config from the progress manager. Crazy missions get score
 * schemes; others get collectible targets and power stock. It also installs onPlay, which
 * activates a new mission, records it as the playing mission and sets the map's start location to
 * the mission's stage.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.BackEnd;
using IxroMex.Core;
using IxroMex.Config;
using IxroMex.Graphics;

namespace IxroMex.UI
{
	/// <summary>
	/// UI script for showing mission popup
	/// </summary>
    public class MissionOpener : PopupOpener
    {
        public MissionScore missionScore;
		public bool newMission;

        protected override void InitPopup (GameObject popup)
        {
            var missionPopup = popup.GetComponent<MissionPopup>();
            
            // Without a MissionPopup component nothing is filled and onPlay stays unset.
            if ( missionPopup == null ) return;
            
            missionPopup.ShowMission( missionScore ); 

            var progressManager = GameManager.instance.progressManager;

            var levelConfig = progressManager.GetLevelConfig(missionScore.mission);

            // The Crazy branch uses the result of the as-cast directly, so it relies on the popup
            // being a CrazyMissionPopup.
            if ( missionScore.mission.difficulty == MissionDifficulty.Crazy )
            {
                (missionPopup as CrazyMissionPopup).SetScoreSchemes(levelConfig.levelCompletion.starsAchivementScore);
            }
            else
            {
                missionPopup.SetCollectibleTargets(levelConfig.missions);
                
                // check fot Power Generator
                if ( levelConfig.powerGeneratorConfig )
                {
                    // Levels with a power generator config pass their stock. MissionPopup still
                    // removes the stock area when neither power item has an entry.
                    missionPopup.SetPowerStock(levelConfig.PowerStock);
                }
                else
                {
                    missionPopup.RemovePowerStock();
                }
            }

            // The lambda reads the newMission and missionScore fields when Play is pressed, not
            // when the popup is set up.
            missionPopup.onPlay = () =>
            {
				if ( newMission )
				{
					// Only a mission opened as new is activated in the player's progress before
					// playing.
					progressManager.playerProgress.ActivateMission(missionScore);
				}
				
                progressManager.PlayingMission = missionScore;
                    
                MapScene.SetInitMapLocation(missionScore.mission.stage, false);
            };
        }
    }
}
