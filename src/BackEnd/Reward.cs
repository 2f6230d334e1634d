using System;

using IxroMex.Core;


namespace IxroMex.BackEnd
{
    /// <summary>
    /// Either an amount of items or a named achievement. A struct, so a default Reward is an Items
    /// reward of no item.
    /// </summary>
    [Serializable]
    public struct Reward
    {
        public enum RewardType
        {
            Items,
            Achievement
        }

        public RewardType rewardType;
        public string achievementName;
        public ItemType itemType;
        public int amount;
    }
}
