/*
 * Accumulates a player's gameplay counters as a value type. Increment adds another PlayerStats
 * field by field, Reset zeroes every field, and Get looks up an integer counter by its field name.
 * Because this is a struct, these methods change the instance they are called on, so calling them
 * on a copy leaves the original unchanged.
 */
using System;
using System.Collections.Generic;

namespace IxroMex.BackEnd
{
    [Serializable]
    public struct PlayerStats
    {
        public long experiencePoints;
        public int stars;
        public float playedTime;

        public int completeMissions;
        public int threeStarsMissions;
        public int twoStarsMissions;
        public int oneStarMissions;

        public int collectedBadges;
        public int collectedCandy;

        public int usedHints;
        public int usedShuffles;
        public int usedTenSeconds;
        
        static Dictionary<string, int> variablesMap;
        /// <summary>
        /// Returns -1 for any unknown name, including experiencePoints and playedTime, which have
        /// no case. With stars = 12, Get("stars") returns 12, while Get("Stars") returns -1 because
        /// matching is case-sensitive.
        /// </summary>
        public int Get(string variable) {
            switch (variable) {
                case "stars": return stars;
                case "oneStarMissions": return oneStarMissions;
                case "twoStarsMissions": return twoStarsMissions;
                case "threeStarsMissions": return threeStarsMissions;
                case "completeMissions": return completeMissions;
                case "collectedBadges": return collectedBadges;
                case "collectedCandy": return collectedCandy;
                case "usedHints": return usedHints;
                case "usedShuffles": return usedShuffles;
                case "usedTenSeconds": return usedTenSeconds;
                default: break;
            }
            return -1;
        }

        /// <summary>
        /// Adds every field, so stars 5 plus stars 3 gives 8; playedTime is summed as a float.
        /// </summary>
        public void Increment(PlayerStats stats)
        {
            experiencePoints += stats.experiencePoints;
            stars += stats.stars;
            playedTime += stats.playedTime;
            
            completeMissions += stats.completeMissions;
            threeStarsMissions += stats.threeStarsMissions;
            twoStarsMissions += stats.twoStarsMissions;
            oneStarMissions += stats.oneStarMissions;
            
            collectedBadges += stats.collectedBadges;
            collectedCandy += stats.collectedCandy;
            usedHints += stats.usedHints;
            usedShuffles += stats.usedShuffles;
            usedTenSeconds += stats.usedTenSeconds;
        }

        public void Reset()
        {
            experiencePoints = 0;
            stars = 0;
            playedTime = 0;

            completeMissions = 0;
            threeStarsMissions = 0;
            twoStarsMissions = 0;
            oneStarMissions = 0;

            collectedCandy = 0;
            collectedBadges = 0;
            usedHints = 0;
            usedShuffles = 0;
            usedTenSeconds = 0;
        }
    }
}
