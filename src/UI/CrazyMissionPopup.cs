/*
 * Extends the mission popup with a list of star score schemes, shown as one instantiated row per
 * scheme.
 */
namespace IxroMex.UI
{
    using IxroMex.BackEnd;
    using IxroMex.Core;
    using IxroMex.Graphics;
    using Gamelogic.Extensions;
    using UnityEngine;
    using UnityEngine.UI;

    /*
     *  Prompt mission goal and instructions for the crazy dog
     *  mission type.
     */
    public class CrazyMissionPopup : MissionPopup
    {
        public Transform starScoresHolder;
        public GameObject starScorePrefab;

        public void SetScoreSchemes(MissionScore.ScoreScheme[] starScores)
        {
            // Each call appends rows without removing existing ones. Row i is passed i + 1, so the
            // first scheme gets 1. SetParent with false keeps the prefab's local layout under the
            // holder.
            for (int i = 0; i < starScores.Length; i++)
            {
                GameObject schemeObj = Instantiate(this.starScorePrefab);
                schemeObj.transform.SetParent(this.starScoresHolder, false);

                StarScoreUI schemeScript = schemeObj.GetComponent<StarScoreUI>();
                schemeScript.SetScoreSchema(i + 1, starScores[i]);
            }
        }
    }
}
