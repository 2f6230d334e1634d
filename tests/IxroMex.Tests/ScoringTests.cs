/*
 * Checks how a level's completion turns play time into stars and how a mission score is built and
 * compared. The estimate comes from the level's cells and items, play time grows with the host's
 * frames plus a 1 s penalty per move, and stars drop as play time passes fixed fractions of the
 * estimate. CalculateScore folds the stars and the collectibles into experience and coins, and
 * IsNewRecord orders scores by experience, then coins, then stars.
 */
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Core;
using UnityEngine;
using Xunit;

namespace IxroMex.Tests
{
    public class ScoringTests : EngineTest
    {
        [Fact]
        public void StarsDropAtTheRatioBoundsOfTheEstimate()
        {
            // 4 cells at 5 s: 3 stars up to 10 s, 2 up to 16 s, 1 up to 20 s.
            LevelConfig level = Assets.Level(5f, "1111");
            LevelCompletion completion = level.levelCompletion;
            // Reset reads the cells and the time per cell: 4 × 5 s gives the 20 s estimate.
            completion.Reset(level);
            Assert.Equal(20f, completion.estimatedPlayTime);

            // Each step: seconds that pass, a move (1 s penalty) or not, the stars after it.
            float[][] steps = { new[] { 10f, 0, 3 }, new[] { 0f, 1, 2 }, new[] { 5f, 0, 2 }, new[] { 0f, 1, 1 }, new[] { 3f, 0, 1 }, new[] { 0f, 1, 0 } };
            foreach (float[] step in steps)
            {
                // Only a frame moves the clock, so a zero step runs no frame and only the move
                // penalty counts.
                if (step[0] > 0f)
                {
                    Host.TimeStep = step[0];
                    Host.Frame();
                }
                completion.UpdateTime(step[1] > 0f);
                Assert.Equal((int)step[2], completion.collectedStars);
            }
            Assert.Equal(21f, completion.playTime);

            // A clearance stock adds quantity x cells x its average clearance to the items.
            ClearancePowerCollection clearance = ScriptableObject.CreateInstance<ClearancePowerCollection>();
            level.powerGeneratorConfig = ScriptableObject.CreateInstance<PowerGeneratingConfig>();
            level.powerGeneratorConfig.itemStock = new[]
            {
                new PowerGeneratingConfig.ItemStock { powerType = ItemType.Clearance, itemCollection = clearance, minBoardClearance = 0.25f, maxBoardClearance = 0.75f, quantity = 2 },
            };
            // 2 × 4 cells × 0.5 average clearance gives 4 more items at 5 s each, so 20 + 20 = 40
            // s; Reset also restarts play time, so all 3 stars are back.
            completion.Reset(level);
            Assert.Equal(40f, completion.estimatedPlayTime);
            Assert.Equal(3, completion.collectedStars);
        }

        [Fact]
        public void PausedTimeAndBonusTimeDoNotCostStars()
        {
            LevelConfig level = Assets.Level(5f, "1111");
            LevelCompletion completion = level.levelCompletion;
            completion.Reset(level);
            Host.TimeStep = 10f;

            completion.PauseTime();
            Host.Frame();
            // While paused, neither the 10 s frame nor the move penalty is added.
            completion.UpdateTime(true);
            Assert.True(completion.IsPause);
            Assert.Equal(0f, completion.playTime);

            completion.ResumeTime();
            Host.Frame();
            completion.UpdateTime(true);
            // The 10 s frame plus the 1 s penalty; 11 s is past half of 20, so 2 stars.
            Assert.Equal(11f, completion.playTime);
            Assert.Equal(2, completion.collectedStars);

            // Bonus time gives seconds back and lifts the move penalty, but no star.
            completion.BonusPlayTime(10f);
            completion.UpdateTime(true);
            // 11 − 10 = 1, and the move adds no penalty while the bonus holds; stars stay at 2
            // even though 1 s alone would earn 3.
            Assert.Equal(1f, completion.playTime);
            Assert.Equal(2, completion.collectedStars);
            completion.ContinuePlayTime();
            completion.UpdateTime(true);
            // ContinuePlayTime brings the penalty back; with no frame in between, only its 1 s is
            // added.
            Assert.Equal(2f, completion.playTime);
        }

        [Fact]
        public void ScoreCountsStarsAndTheMissionsCollectibles()
        {
            LevelConfig level = Assets.Level(5f, "1111");
            level.missions = new[] { Assets.Mission("Candy", 5), Assets.Mission("Badge", 5) };
            Play play = new Play(level);
            play.game.pairCollections.AddToStock(new Collectibles("Candy", 3));
            play.game.pairCollections.AddToStock(new Collectibles("Badge", 2));

            Host.TimeStep = 12f;
            // One 12 s frame: 12 of 20 s earns 2 stars, and 12 s reads back as 0.2 in playedTime.
            Host.Frame();
            level.levelCompletion.UpdateTime(false);
            MissionScore score = level.levelCompletion.CalculateScore(level);
            Assert.Equal(2, score.stats.stars);
            Assert.Equal(1, score.stats.twoStarsMissions);
            Assert.Equal(1, score.stats.completeMissions);
            Assert.Equal(0.2f, score.stats.playedTime);
            Assert.Equal(3, score.stats.collectedCandy);
            Assert.Equal(2, score.stats.collectedBadges);
            Assert.Equal(20, score.starsScore.expPoints);
            Assert.Equal(16, score.collectiblesScore.expPoints);
            Assert.Equal(5, score.TotalScore.coins);
            // experiencePoints is the sum of the stars part (20) and the collectibles part (16).
            Assert.Equal(36, score.stats.experiencePoints);

            // A second 12 s frame takes play time to 24 s, past the 20 s estimate: no stars, no
            // completed mission and no experience at all, collectibles included.
            Host.Frame();
            level.levelCompletion.UpdateTime(false);
            score = level.levelCompletion.CalculateScore(level);
            Assert.Equal(0, score.stats.completeMissions);
            Assert.Equal(0, score.TotalScore.expPoints);
        }

        [Fact]
        public void RecordGoesByExperienceThenCoinsThenStars()
        {
            MissionScore record = Score(20, 2, 2);
            Assert.True(record.IsNewRecord(Score(21, 0, 1)));
            Assert.False(record.IsNewRecord(Score(19, 9, 3)));
            Assert.True(record.IsNewRecord(Score(20, 3, 1)));
            Assert.False(record.IsNewRecord(Score(20, 1, 3)));
            // Experience and coins are equal, so the extra star decides.
            Assert.True(record.IsNewRecord(Score(20, 2, 3)));
            Assert.False(record.IsNewRecord(Score(20, 2, 2)));

            Assert.False(record.UpdateRecord(Score(19, 9, 3)));
            Assert.Equal(20, record.TotalScore.expPoints);
            Assert.True(record.UpdateRecord(Score(21, 0, 1)));
            Assert.Equal(21, record.TotalScore.expPoints);
            // UpdateRecord replaces the whole record, so the stars drop to those of the new best
            // score.
            Assert.Equal(1, record.AchievedStars);
        }

        /// <summary>
        /// Splits expPoints between the two parts so that TotalScore adds back up to it, e.g. 21
        /// gives 10 and 11; coins go only to the stars part.
        /// </summary>
        private static MissionScore Score(int expPoints, int coins, int stars)
        {
            MissionScore score = new MissionScore();
            score.starsScore = new MissionScore.ScoreScheme { expPoints = expPoints / 2, coins = coins };
            score.collectiblesScore = new MissionScore.ScoreScheme { expPoints = expPoints - expPoints / 2 };
            score.stats.stars = stars;
            return score;
        }
    }
}
