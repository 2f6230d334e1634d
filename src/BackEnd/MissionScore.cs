/*
 * Stores the best result for one mission: a copy of the mission data, the player stats, and score
 * schemes for stars and collectibles. The ready time is saved as text in whenReady. It is parsed
 * lazily into readyDateTime the first time IsReady or SecondsToReady is read, and SetReadyDelay
 * sets both values. UpdateRecord replaces the stats and scores only when IsNewRecord accepts the
 * new result. Equality and hashing use the mission id.
 */
using System;

using UnityEngine;

using IxroMex.Config;


namespace IxroMex.BackEnd
{
    [Serializable]
    public sealed class MissionScore
    {
        [Serializable]
        public struct ScoreScheme
        {
            public int expPoints;
            public int coins;

            public static ScoreScheme operator*(ScoreScheme s1, int quantity)
            {
                return new ScoreScheme() {
                    expPoints = s1.expPoints * quantity,
                    coins = s1.coins * quantity,
                };
            }

            public static ScoreScheme operator+(ScoreScheme s1, ScoreScheme s2)
            {
                return new ScoreScheme() {
                    expPoints = s1.expPoints + s2.expPoints,
                    coins = s1.coins + s2.coins,
                };
            }

            /// <summary>
            /// Compares experience points first and coins only on a tie. For example, {10 exp, 5
            /// coins} against {10, 3} gives 1, and {9, 100} against {10, 0} gives -1.
            /// </summary>
            public int CompareTo(ScoreScheme other)
            {
                return (expPoints == other.expPoints) ? ((coins == other.coins) ? 0 : ((coins > other.coins) ? 1 : -1)) : ((expPoints > other.expPoints) ? 1 : -1);
            }
        }

        public MissionData mission;

        public PlayerStats stats;

        [SerializeField] private string whenReady;
        private DateTime? readyDateTime;

        public ScoreScheme starsScore;
        public ScoreScheme collectiblesScore;

        public MissionScore()
        {
            mission = null;
        }

        /// <summary>
        /// Copies the fields into a new MissionData and assigns the same levelConfig value. The
        /// name is taken from levelConfig.name, so levelConfig must be set.
        /// </summary>
        public MissionScore(MissionData mission)
        {
            this.mission = new MissionData();
            this.mission.id = mission.id;
            this.mission.stage = mission.stage;
            this.mission.difficulty = mission.difficulty;
            this.mission.levelConfigName = mission.levelConfig.name;
            this.mission.levelConfig = mission.levelConfig;
        }

        public ScoreScheme TotalScore {
            get {
                return starsScore + collectiblesScore;
            }
        }

        public int AchievedStars {
            get {
                return stats.stars;
            }
        }

        public bool IsReady {
            get {
                ConvertReadyTime();
                return DateTime.Now >= readyDateTime.Value;
            }
        }

        public int SecondsToReady {
            get {
                ConvertReadyTime();
                var delta = readyDateTime.Value.Subtract(DateTime.Now);
                // Rounds to the nearest second and returns 0 once the time has passed. For
                // example, 2.4 seconds left gives 2.
                var sec = Mathf.RoundToInt((float)delta.TotalSeconds);
                return (sec > 0) ? sec : 0;
            }
        }

        public void SetReadyDelay(TimeSpan delay)
        {
            readyDateTime = DateTime.Now.Add(delay);
            // The "G" format and DateTime.Parse both use the current culture. Fractions of a
            // second are dropped from the stored text.
            whenReady = readyDateTime.Value.ToString("G");
        }

        /// <summary>
        /// Parses whenReady once and caches the result. If whenReady is missing or unparsable, the
        /// ready time becomes the current moment, so the mission reads as ready at once.
        /// </summary>
        private void ConvertReadyTime()
        {
            if (readyDateTime == null) {
                try {
                    readyDateTime = DateTime.Parse(whenReady);
                } catch (Exception) {
                    readyDateTime = DateTime.Now;
                }
            }
        }

        public bool UpdateRecord(MissionScore newRecord)
        {
            if (IsNewRecord(newRecord)) {
                // The mission field is kept as it is; only the stats and scores are taken from the
                // new record.
                stats = newRecord.stats;
                starsScore = newRecord.starsScore;
                collectiblesScore = newRecord.collectiblesScore;
                return true;
            }
            return false;
        }

        public bool IsNewRecord(MissionScore newRecord)
        {
            // When total scores tie, more stars win. For example, equal totals with 3 stars
            // against 2 return true.
            var comparison = newRecord.TotalScore.CompareTo(TotalScore);
            if (comparison == 0) {
                return newRecord.AchievedStars > AchievedStars;
            }
            return comparison > 0;
        }

        public override bool Equals(object obj)
        {
            if (obj != null && obj.GetType() == typeof(MissionScore)) {
                var ms = (MissionScore)obj;
                return ms.mission.id == this.mission.id;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return mission.id.GetHashCode();
        }
    }
}
