/*
 * Base row for a mission. It is cloned from a prefab with its MissionScore, and on Start it fills
 * in the mission number, the stage icon and name, and the difficulty. It can also point the map
 * scene at the mission's stage. Subclasses extend ShowMissionScore.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.BackEnd;
using Spine.Unity;
using IxroMex.Config;

namespace IxroMex.UI
{
    public class MissionListItem : MonoBehaviour
    {
        public LocationIcons locationIcons;
        public CounterHolder missionNumberHolder;
        public IconHolder locationIconHolder;
        public Text locationText;
        public Text difficultyText;

        public StateSwapper crazyGameSwapper;

        [SerializeField]
        protected MissionScore missionScore;

        void Start ()
        {
            ShowMissionScore();
        }

        virtual protected void ShowMissionScore ()
        {
            if (missionScore == null)
            {
                return ;
            }

            MissionData mission = missionScore.mission;
            missionNumberHolder.Value = mission.id;
            // The icon is the first entry the location icon table holds for this stage.
            locationIconHolder.SetIcon(locationIcons[mission.stage][0], null);
            locationText.text = mission.stage.ToString();
            difficultyText.text = mission.difficulty.ToString();

            // The crazy swapper is optional and an unassigned one is skipped; otherwise it is
            // enabled only for Crazy difficulty.
            if (crazyGameSwapper)
            {
                crazyGameSwapper.Swap(mission.difficulty == MissionDifficulty.Crazy);
            }
        }

        public void Instantiate (MissionScore missionScore, Transform parent)
        {
            // missionScore is serialized, so setting it before Instantiate carries it into the
            // clone, ready for that clone's Awake and Start.
            this.missionScore = missionScore;
            Instantiate(this, Vector3.zero, Quaternion.identity, parent);
        }

        public void SetMapScenLocation ()
        {
            Graphics.MapScene.SetInitMapLocation(missionScore.mission.stage, true);
        }
    }
}
