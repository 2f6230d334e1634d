/*
 * A mission row for a new mission that also counts down to when it is ready and hands its
 * MissionScore to a PlayNowWithAd on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.BackEnd;
using Spine.Unity;
using IxroMex.Config;

namespace IxroMex.UI
{
    public class MissionNewItem : MissionListItem
    {
        public CountDownTimer readyTimer;

        PlayNowWithAd playNowWithAd;

        void Awake ()
        {
            // Awake can already read missionScore because the serialized value was copied in when
            // the row was cloned. The object must carry a PlayNowWithAd.
            playNowWithAd = GetComponent<PlayNowWithAd>();
            playNowWithAd.missionScore = missionScore;
        }

        protected override void ShowMissionScore ()
        {
            base.ShowMissionScore();
            readyTimer.SetValue(missionScore.SecondsToReady, true);
        }
    }
}
