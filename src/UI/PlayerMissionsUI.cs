/*
 * Builds the missions list on Start from the progress manager: a submit row for each recent
 * mission, then the challenge entry, then a row for each new mission, all in contentHolder. While
 * enabled, it also appends a row for each mission that becomes ready and grows the content to
 * match.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.BackEnd;
using IxroMex.Graphics;

namespace IxroMex.UI
{
    public class PlayerMissionsUI : MonoBehaviour
    {
        public GameObject missionSubmitPrefab;
        public GameObject missionNewPrefab;
        public GameObject missionChallengePrefab;
        public Transform contentHolder;
        public float itemHeight = 400;

        private MissionListItem missionScoreScript;
        private MissionListItem missionNewScript;

        void Awake ()
        {
            // Both prefab references are read as MissionListItem, so each prefab's own subclass
            // decides what its clones show.
            missionScoreScript = missionSubmitPrefab.GetComponent<MissionListItem>();
            missionNewScript = missionNewPrefab.GetComponent<MissionListItem>();
        }

        void Start ()
        {
            GameProgressManager progressManager = GameManager.instance.progressManager;
            int numItems = 0;

            foreach (MissionScore missionScore in progressManager.RecentMissions)
            {
                CreateMissionSubmitItem(missionScore);
                numItems ++;
            }

            // add challenge button
            Instantiate(missionChallengePrefab, Vector3.zero, Quaternion.identity, contentHolder);

            foreach (MissionScore missionScore in progressManager.NewMissions)
            {
                CreateMissionNewItem(missionScore);
                numItems ++;
            }

            RectTransform contentRect = (RectTransform)contentHolder;
            // Only mission rows are counted, not the challenge entry, and two extra item heights
            // are added. With 3 recent and 2 new missions at 400 this is (5 + 2) × 400 = 2800.
            contentRect.sizeDelta = new Vector2(contentRect.sizeDelta.x, (numItems + 2) * itemHeight);
        }

        void OnEnable ()
        {
            // Missions that become ready later are appended, each growing the content height.
            GameManager.instance.progressManager.onMissionReady.AddListener(OnMissionReady);
        }

        void OnDisable ()
        {
            GameManager.instance.progressManager.onMissionReady.RemoveListener(OnMissionReady);
        }

        private void OnMissionReady(MissionScore missionScore)
        {
            CreateMissionNewItem(missionScore);
            RectTransform contentRect = (RectTransform)contentHolder;
            // Grows the current height by one itemHeight per appended row rather than recounting
            // the rows.
            contentRect.sizeDelta = new Vector2(contentRect.sizeDelta.x, contentRect.sizeDelta.y + itemHeight);
        }
        
        private void CreateMissionSubmitItem (MissionScore missionScore)
        {
            missionScoreScript.Instantiate(missionScore, contentHolder);
        }

        private void CreateMissionNewItem (MissionScore missionScore)
        {
            missionNewScript.Instantiate(missionScore, contentHolder);
        }
    }
}
