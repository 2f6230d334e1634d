/*
 * Reads gamification data from brainCloud, either only the completed milestones or all of it. The
 * constructor flag makes that choice and also picks the name used in log lines. The reply's data
 * member reaches the success callback through the base class.
 */
using UnityEngine;
using LitJson;
using IxroMex.Utils;
using BrainCloud;

namespace IxroMex.BackEnd.BrainCloud
{
    public class BCGamificationLoader : BCApiBase
    {
        private bool onlyCompletedMilestones;

        public BCGamificationLoader(bool onlyCompletedMilestones) : base(onlyCompletedMilestones ? "ReadCompletedMilestones" : "ReadAllGamification")
        {
            this.onlyCompletedMilestones = onlyCompletedMilestones;
        }

        public override void Execute()
        {
            if (onlyCompletedMilestones)
            {
                BrainCloudClient.Instance.GamificationService.ReadCompletedMilestones(false, OnApiSuccess, OnApiFailure);
            }
            else
            {
                BrainCloudClient.Instance.GamificationService.ReadAllGamification(true, OnApiSuccess, OnApiFailure);
            }
        }
    }
}
