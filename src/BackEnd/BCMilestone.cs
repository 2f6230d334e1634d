/*
 * Describes a backend milestone parsed from JSON. It is marked achieved only when the status text
 * equals "SATISFIED". Its thresholds pair player statistic names with target values, and its
 * rewards are either an achievement name or a coin amount. Milestones sort by category, then by
 * title. ComputeProgress compares the thresholds against the player's current statistics, which it
 * reads through GameManager.instance.
 */
using System;

using UnityEngine;

using LitJson;

using IxroMex.Core;
using IxroMex.Graphics;
using IxroMex.Utils;


namespace IxroMex.BackEnd
{
    [Serializable]
    public sealed class BCMilestone : IComparable<BCMilestone>
    {
        [Serializable]
        public sealed class Threshold
        {
            public string statName;
            public int targetValue;
        }

        public string id;
        public string title;
        public string description;
        public string category;
        public Threshold[] thresholds;
        public Reward[] rewards;
        public bool achieved;


        /// <summary>
        /// Returns the name from the first reward of type Achievement, or null if there is none. It
        /// loops over rewards, so it needs that array to be set.
        /// </summary>
        public string AchievementName {
            get {
                foreach (var reward in rewards) {
                    if (reward.rewardType == Reward.RewardType.Achievement)
                        return reward.achievementName;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the first Items reward, or null when no reward has that type.
        /// </summary>
        public Reward? ItemReward {
            get {
                foreach (var reward in rewards) {
                    if (reward.rewardType == Reward.RewardType.Items)
                        return reward;
                }
                return null;
            }
        }


        /// <summary>
        /// A null milestone sorts before this one. Equal ids give 0 even if category or title
        /// differ. Otherwise the category decides, and the title breaks ties. For example, category
        /// "A" against "B" gives a negative result.
        /// </summary>
        public int CompareTo(BCMilestone other)
        {
            if (other == null)
                return 1;
            if (id == other.id)
                return 0;
            var cat = category.CompareTo(other.category);
            return (cat == 0) ? title.CompareTo(other.title) : cat;
        }

        public override int GetHashCode()
        {
            return id.GetHashCode();
        }

        public override string ToString()
        {
            return "Milestone#"+id;
        }

        public static BCMilestone FromJson(JsonData data)
        {
            var milestone = new BCMilestone() {
                id = JsonHelper.ValueAsString(data["id"], string.Empty),
                title = JsonHelper.ValueAsString(data["title"], string.Empty),
                description = JsonHelper.ValueAsString(data["description"], string.Empty),
                category = JsonHelper.ValueAsString(data["category"], string.Empty),
                achieved = JsonHelper.ValueAsString(data["status"], string.Empty) == "SATISFIED",
            };

            // parse thresholds
            try {
                // Reads the nested path thresholds, then playerStatistics, then statistics. Each
                // key is a stat name and its value is the target. On any failure a warning is
                // logged, and thresholds stays null or partly filled.
                var thresholds = data["thresholds"]["playerStatistics"]["statistics"];
                milestone.thresholds = new Threshold[thresholds.Count];

                int idx = 0;
                foreach (string statistics in thresholds.Keys) {
                    var threshold = new Threshold();
                    threshold.statName = statistics;
                    threshold.targetValue = JsonHelper.ValueAsInt(thresholds[statistics], 0);
                    milestone.thresholds[idx++] = threshold;
                }
            } catch (Exception) {
                Debug.LogWarning("Milestone - Error parsing thresholds: "+data);
            }

            // parse rewards
            try {
                var rewards = data["rewards"];
                milestone.rewards = new Reward[rewards.Count];

                int idx = 0;
                // The key "achievement" gives an Achievement reward using its string value. The
                // key "currency" gives a coin Items reward, with the amount read from its
                // BasicCoin entry. Any other key still stores a reward built by the default
                // constructor.
                foreach (string key in rewards.Keys) {
                    Reward r = new Reward();
                    if (key == "achievement") {
                        r.rewardType = Reward.RewardType.Achievement;
                        r.achievementName = (string)rewards[key];
                    } else if (key == "currency") {
                        r.rewardType = Reward.RewardType.Items;
                        r.itemType = ItemType.Coin;
                        r.amount = JsonHelper.ValueAsInt(rewards[key], "BasicCoin", 0);
                    }
                    milestone.rewards[idx++] = r;
                }
            } catch (Exception) {
                Debug.LogWarning("Milestone - Error parsing rewards: "+data);
            }

            return milestone;
        }

        /// <summary>
        /// Averages each stat's ratio to its target and turns the result into a percentage. For
        /// example, stats 5/10 and 20/20 give r = 1.5, which returns 75. Ratios are not capped, so
        /// a stat past its target pushes the result above 100.
        /// </summary>
        public float ComputeProgress()
        {
            var stats = GameManager.instance.playerManager.playerData.Statistics;
            float r = 0f;
            foreach (var th in thresholds) {
                var value = stats.Get(th.statName);
                r += (float)value / (float)th.targetValue;
            }
            // normalize percentage to thresholds amount
            return 100f * r / thresholds.Length;
        }
    }
}
