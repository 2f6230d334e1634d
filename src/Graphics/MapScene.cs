using System;
using UnityEngine;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.UI;

namespace IxroMex.Graphics
{
    /// <summary>
    /// Puts each mission on the location of its stage and centres the map on the location of the
    /// stage set by SetInitMapLocation when the map scene starts. The stage is kept for later visits;
    /// opening its location happens once.
    /// </summary>
    public class MapScene : MonoBehaviour
    {
        [Serializable]
        public sealed class StageLocation
        {
            public Stage stage;
            public MapLocationBehaviour location;
        }

        public MapViewController mapViewController;
        public StageLocation[] stageLocations;
        public GameObject missionPopupPrefab;
        public GameObject crazyMissionPopupPrefab;

        private static Stage? initStage;
        private static bool initOpenMission;

        /// <summary>
        /// With openMission set, the location is also clicked once the map is centred on it, which
        /// opens its mission.
        /// </summary>
        public static void SetInitMapLocation(Stage stage, bool openMission)
        {
            initStage = stage;
            initOpenMission = openMission;
        }

        private void Start()
        {
            GameProgressManager progressManager = GameManager.instance.progressManager;
            progressManager.onMissionRemoved.AddListener(OnMissionsChanged);
            progressManager.onMissionReady.AddListener(OnMissionsChanged);
            ShowMissions();

            if (initStage == null)
            {
                return;
            }
            foreach (StageLocation stageLocation in stageLocations)
            {
                if (stageLocation.stage == initStage.Value)
                {
                    MapLocationBehaviour location = stageLocation.location;
                    if (initOpenMission)
                    {
                        mapViewController.CenterMapAt(location.transform, location.onClick.Invoke);
                    }
                    else
                    {
                        mapViewController.CenterMapAt(location.transform);
                    }
                    initOpenMission = false;
                    break;
                }
            }
        }

        private void OnDestroy()
        {
            GameProgressManager progressManager = GameManager.instance.progressManager;
            progressManager.onMissionRemoved.RemoveListener(OnMissionsChanged);
            progressManager.onMissionReady.RemoveListener(OnMissionsChanged);
        }

        private void OnMissionsChanged(MissionScore missionScore)
        {
            ShowMissions();
        }

        /// <summary>
        /// A location shows only while a mission is on its stage: played missions first, then the new
        /// ones, which are activated when played. Crazy missions open the crazy popup.
        /// </summary>
        private void ShowMissions()
        {
            GameProgressManager progressManager = GameManager.instance.progressManager;
            foreach (StageLocation stageLocation in stageLocations)
            {
                stageLocation.location.gameObject.SetActive(false);
            }
            foreach (MissionScore missionScore in progressManager.RecentMissions)
            {
                ShowMission(missionScore, false);
            }
            foreach (MissionScore missionScore in progressManager.NewMissions)
            {
                ShowMission(missionScore, true);
            }
        }

        private void ShowMission(MissionScore missionScore, bool newMission)
        {
            foreach (StageLocation stageLocation in stageLocations)
            {
                if (stageLocation.stage == missionScore.mission.stage)
                {
                    MissionOpener opener = stageLocation.location.GetComponent<MissionOpener>();
                    opener.missionScore = missionScore;
                    opener.newMission = newMission;
                    opener.popupPrefab = missionScore.mission.difficulty == MissionDifficulty.Crazy ? crazyMissionPopupPrefab : missionPopupPrefab;
                    stageLocation.location.gameObject.SetActive(true);
                }
            }
        }
    }
}
