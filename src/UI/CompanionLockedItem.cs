/*
 * A companion row whose ShowDogData shows nothing; this code never sets unlockLevelHolder.
 */
using UnityEngine;
using UnityEngine.UI;
using IxroMex.BackEnd;
using Spine.Unity;

namespace IxroMex.UI
{
    public class CompanionLockedItem : CompanionListItem
    {
        public CounterHolder unlockLevelHolder;

        override protected void ShowDogData()
        {
        }
    }
}
