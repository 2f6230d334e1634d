/*
 * Round-trips three kinds of saved player data through Save and Load. Each test loads an object,
 * changes it, saves it, then loads a fresh instance, so every value checked on the reader has been
 * through storage. The checks also pin what is kept: the main inventory but not the playing one, a
 * mission record updated after it was added and activated, and the active dog after a switch that
 * saves on its own.
 */
using System.Linq;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Core;
using Xunit;

namespace IxroMex.Tests
{
    public class SaveTests : EngineTest
    {
        [Fact]
        public void PlayerStateReadsBackItsMainInventoryOnly()
        {
            PlayerState state = new PlayerState();
            // Load comes before any change; the unloaded case below shows that saving without it
            // writes nothing.
            state.Load();
            state.ExpPoints = 120;
            state.LevelUp();
            state.UpdateStats(new PlayerStats { stars = 3, completeMissions = 1 });
            state.GetInventory(ItemType.Coin).Award(50);
            // The hint award below goes to the playing inventory, which is not read back: Hint
            // reads 0 while Coin keeps its 50.
            state.SwitchPlayingInventory();
            state.GetInventory(ItemType.Hint).Award(3);
            state.Save();
            state.SwitchMainInventory();

            PlayerState read = new PlayerState();
            read.Load();
            Assert.Equal(120, read.ExpPoints);
            // One LevelUp from a freshly loaded state gives level 2.
            Assert.Equal(2, read.ExpLevel);
            Assert.Equal(3, read.Statistics.stars);
            Assert.Equal(1, read.UnsynchStats.completeMissions);
            // Stats passed to UpdateStats stay counted as unsynched, so IsSynched is still false
            // after the round trip.
            Assert.False(read.IsSynched);
            Assert.Equal(50, read.GetInventory(ItemType.Coin).balance);
            Assert.Equal(0, read.GetInventory(ItemType.Hint).balance);

            // Data that was never loaded is never written.
            PlayerState unloaded = new PlayerState();
            unloaded.ExpPoints = 999;
            unloaded.Save();
            read = new PlayerState();
            read.Load();
            Assert.Equal(120, read.ExpPoints);
        }

        [Fact]
        public void PlayerProgressReadsBackMilestoneAndMissions()
        {
            LevelConfig level = Assets.Level(1f, "11");
            PlayerProgress progress = new PlayerProgress();
            progress.Load();
            // The mission data has no id; the reader finds it stored under id 1.
            MissionScore played = new MissionScore(new MissionData { stage = Stage.Beach, difficulty = MissionDifficulty.Hard, levelConfig = level });
            Assert.True(progress.AddMission(played));
            // The record is set only after AddMission and activation, yet it reads back with 30
            // points and 3 stars.
            progress.ActivateMission(played);
            played.UpdateRecord(new MissionScore { starsScore = new MissionScore.ScoreScheme { expPoints = 30, coins = 3 }, stats = new PlayerStats { stars = 3 } });
            progress.NextMilestone();
            progress.Save();

            PlayerProgress read = new PlayerProgress();
            read.Load();
            Assert.Equal(1, read.CurrentMilestoneId);
            Assert.Equal(1, read.LastMissionId);
            MissionScore last = read.LastMission;
            Assert.Equal(1, last.mission.id);
            Assert.Equal(Stage.Beach, last.mission.stage);
            Assert.Equal(MissionDifficulty.Hard, last.mission.difficulty);
            Assert.Equal("Level1", last.mission.levelConfigName);
            Assert.Equal(30, last.TotalScore.expPoints);
            Assert.Equal(3, last.AchievedStars);
            // A mission whose id is already stored is refused.
            Assert.False(read.AddMission(new MissionScore(new MissionData { id = 1, levelConfig = level })));
        }

        [Fact]
        public void PlayerCompanionsReadBackTheDogsAndTheActiveOne()
        {
            PlayerCompanions companions = new PlayerCompanions();
            companions.Load();
            companions.AddDog(new DogData { id = "first-dog", breed = DogBreed.Beagle, name = "Rex", male = true });
            // Adding as active makes dog-2 the active one even though Rex was added first;
            // FirstDog still goes by the order of adding.
            companions.AddDogAsActive(new DogData { id = "dog-2", breed = DogBreed.Corgi, name = "Bo" });
            companions.Save();

            PlayerCompanions read = new PlayerCompanions();
            read.Load();
            Assert.Equal("dog-2", read.ActiveDog.id);
            Assert.Equal(DogBreed.Corgi, read.ActiveDog.breed);
            Assert.Equal("Rex", read.FirstDog.name);
            Assert.True(read.FirstDog.male);

            // Switching saves by itself.
            Assert.True(read.SwitchDog(read.FirstDog));
            read = new PlayerCompanions();
            read.Load();
            Assert.Equal("first-dog", read.ActiveDog.id);
            // Only the switched-to dog is active, and Dogs keeps the order in which the dogs were
            // added.
            Assert.Equal(new[] { true, false }, read.Dogs.Select(dog => dog.isActive));
        }
    }
}
