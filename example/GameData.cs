using Gamelogic.Extensions;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.Graphics;
using SpriterDotNetUnity;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The data the game starts with, built as the config assets would hold it. Each call makes new assets, since
    /// the game writes into some of them while it plays. Prefabs go under the given inactive holder.
    /// </summary>
    public static class GameData
    {
        /// <summary>Tutorials first, then one more milestone, then generated missions.</summary>
        public static PlayingProgressConfig Progress()
        {
            var config = ScriptableObject.CreateInstance<PlayingProgressConfig>();
            config.name = "PlayingProgressConfig";
            config.numTutorials = 2;
            config.maxPlayingMissions = 3;
            config.numMissionsPerCrazyGame = 5;
            config.milestones = new[]
            {
                Milestone(1, Level("Tutorial1", 4), Reward(ItemType.Coin, 20)),
                Milestone(2, Level("Tutorial2", 6), Reward(ItemType.Hint, 2)),
                Milestone(3, Level("Park1", 6), Reward(ItemType.Shuffle, 1)),
            };
            config.difficultyLevelConfigs = new[]
            {
                new PlayingProgressConfig.DifficultyLevelConfig { difficulty = MissionDifficulty.Easy, levelConfigs = new[] { Level("Easy1", 6), Level("Easy2", 8) } },
                new PlayingProgressConfig.DifficultyLevelConfig { difficulty = MissionDifficulty.Normal, levelConfigs = new[] { Level("Normal1", 10) } },
            };
            config.crazyLevelConfigs = new[] { Level("Crazy1", 12) };
            config.stages = new[] { Stage.Park, Stage.Beach, Stage.Forest };
            return config;
        }

        static Milestone Milestone(int id, LevelConfig level, Reward reward)
        {
            var mission = new MissionData { id = id, stage = Stage.Park, difficulty = MissionDifficulty.Easy, levelConfig = level, levelConfigName = level.name };
            return new Milestone { mission = mission, rewards = new[] { reward } };
        }

        static Reward Reward(ItemType item, int amount)
        {
            return new Reward { rewardType = IxroMex.BackEnd.Reward.RewardType.Items, itemType = item, amount = amount };
        }

        /// <summary>
        /// A level of one row of Normal tiles: any two tiles of a single row connect around the outside, so every
        /// fill has a move. Items come in pairs from two small collections.
        /// </summary>
        public static LevelConfig Level(string name, int tiles)
        {
            var row = new TileType[tiles];
            for (int i = 0; i < tiles; i++)
            {
                row[i] = TileType.Normal;
            }
            var board = ScriptableObject.CreateInstance<BoardConfig>();
            board.name = name + "Board";
            board.rows = new[] { new BoardConfig.TileRow(row) };

            var items = ScriptableObject.CreateInstance<ItemGeneratingConfig>();
            items.name = name + "Items";
            items.mainCollection = Collection("Toy", 3);
            items.secondaryCollectionSettings = new[] { new ItemGeneratingConfig.StageCollection { stage = Stage.Park, collection = Collection("Treat", 3) } };
            items.bonusCollectionSettings = new ItemGeneratingConfig.BonusCollection[0];

            var completion = ScriptableObject.CreateInstance<LevelCompletion>();
            completion.name = name + "Completion";
            completion.starTiming = new LevelCompletion.StarTimingScheme { estimateTimePerItem = 10 };
            completion.starsAchivementScore = new[]
            {
                new MissionScore.ScoreScheme { expPoints = 10, coins = 5 },
                new MissionScore.ScoreScheme { expPoints = 20, coins = 10 },
                new MissionScore.ScoreScheme { expPoints = 30, coins = 20 },
            };

            var level = ScriptableObject.CreateInstance<LevelConfig>();
            level.name = name;
            level.boardConfig = board;
            level.itemGeneratorConfig = items;
            level.levelCompletion = completion;
            level.missions = new CollectiblesMission[0];
            level.powerStockQuantityOverride = new LevelConfig.PowerStockQuanityOverride[0];
            level.inventoryStockLimit = new LevelConfig.PowerStockQuanityOverride[0];
            level.introSetting = new LevelConfig.IntroSetting { enabled = false };
            return level;
        }

        /// <summary>Pair items named after the collection ("Toy_1" ...), numbers 1 to count.</summary>
        static PairMatchingCollection Collection(string name, int count)
        {
            var collection = ScriptableObject.CreateInstance<PairMatchingCollection>();
            collection.name = name;
            collection.itemSetting = new IntArraySetting { settingType = IntArraySetting.Type.Continuous, continousRange = new MinMaxInt(1, count) };
            return collection;
        }

        public static ExpLevelConfig ExpLevels()
        {
            var config = ScriptableObject.CreateInstance<ExpLevelConfig>();
            config.name = "ExpLevelConfig";
            config.levels = new[]
            {
                new ExpLevelConfig.Level { minExpPoints = 0, rewards = new Reward[0] },
                new ExpLevelConfig.Level { minExpPoints = 50, rewards = new[] { Reward(ItemType.Coin, 50) } },
                new ExpLevelConfig.Level { minExpPoints = 150, rewards = new[] { Reward(ItemType.Coin, 100), Reward(ItemType.Hint, 1) } },
            };
            config.capLevelExpPoints = 200;
            config.capLevelRewards = new[] { Reward(ItemType.Coin, 100) };
            return config;
        }

        /// <summary>
        /// A prefab per breed: the breed's Spriter rig (silent here). CreateDog puts it under a DogNPCAnimation,
        /// which drives it.
        /// </summary>
        public static DogBreedSetting DogBreeds(GameObject prefabs)
        {
            var setting = ScriptableObject.CreateInstance<DogBreedSetting>();
            setting.name = "DogBreedSetting";
            var breeds = (DogBreed[])System.Enum.GetValues(typeof(DogBreed));
            setting.prefabs = new DogBreedSetting.DogBreedPrefab[breeds.Length];
            for (int i = 0; i < breeds.Length; i++)
            {
                var rig = Build.Add<SpriterDotNetBehaviour>(prefabs, breeds[i] + "Rig");
                var ui = Build.Add<Image>(prefabs, breeds[i] + "Image");
                setting.prefabs[i] = new DogBreedSetting.DogBreedPrefab
                {
                    breed = breeds[i], prefab = rig.gameObject, uiPrefab = ui.gameObject, scale = Vector3.one, barkSoundClip = Clip(),
                };
            }
            return setting;
        }

        public static DogShoppingConfig DogShop()
        {
            var config = ScriptableObject.CreateInstance<DogShoppingConfig>();
            config.name = "DogShoppingConfig";
            config.categories = new[]
            {
                new DogShoppingConfig.DogCategory { category = "Small", title = "Small dogs" },
                new DogShoppingConfig.DogCategory { category = "Large", title = "Large dogs" },
            };
            config.dogSettings = new[]
            {
                Dog("Beagle", "Small", 300, 3, 1),
                Dog("Corgi", "Small", 400, 4, 2),
                Dog("Poodle", "Large", 500, 5, 3),
                Dog("GoldenRetriever", "Large", 800, 8, 4),
            };
            return config;
        }

        static DogShoppingConfig.DogSetting Dog(string breed, string category, int price, int diamonds, int unlockLevel)
        {
            return new DogShoppingConfig.DogSetting
            {
                breed = breed, category = category, sprite = Blank(), height = new MinMaxFloat(30, 60), weight = new MinMaxFloat(8, 30),
                price = price, priceByDiamonds = diamonds, unlockLevel = unlockLevel, available = true,
            };
        }

        /// <summary>Dog cards and the challenge level that unlocks them.</summary>
        public static DogCardConfig DogCards()
        {
            var config = ScriptableObject.CreateInstance<DogCardConfig>();
            config.name = "DogCardConfig";
            config.cardSettings = new[]
            {
                new DogCardConfig.DogCard { id = "beagle-1", breed = "Beagle", thumbnail = Blank(), pictureUrl = "", unlockLevel = "easy" },
                new DogCardConfig.DogCard { id = "corgi-1", breed = "Corgi", thumbnail = Blank(), pictureUrl = "", unlockLevel = "easy" },
            };
            config.unlockConfig = new[] { new DogCardConfig.UnlockLevel { level = "easy", config = Level("Challenge1", 6), playingStage = Stage.Park } };
            return config;
        }

        public static ProductComboSetting Products()
        {
            var setting = ScriptableObject.CreateInstance<ProductComboSetting>();
            setting.name = "ProductComboSetting";
            setting.products = new[]
            {
                Product("coins.small", 0.99f, new ProductComboSetting.ItemSetting { itemType = ItemType.Coin, amount = 500 }),
                Product("combo.starter", 2.99f, new ProductComboSetting.ItemSetting { itemType = ItemType.Coin, amount = 1000 },
                    new ProductComboSetting.ItemSetting { itemType = ItemType.Hint, amount = 5 }),
            };
            return setting;
        }

        static ProductComboSetting.ProductSetting Product(string id, float price, params ProductComboSetting.ItemSetting[] items)
        {
            return new ProductComboSetting.ProductSetting { productId = id, defaultPrice = price, items = items };
        }

        /// <summary>No identity button prefab for any network yet.</summary>
        public static SocialButtonSetting SocialButtons()
        {
            var setting = ScriptableObject.CreateInstance<SocialButtonSetting>();
            setting.name = "SocialButtonSetting";
            setting.settings = new PrefabsSetting.Setting[0];
            return setting;
        }

        /// <summary>What a social share may give: nothing or some coins, evenly.</summary>
        public static BonusGenerator ShareBonus()
        {
            var generator = ScriptableObject.CreateInstance<BonusGenerator>();
            generator.name = "ShareBonus";
            generator.bonusSettings = new[]
            {
                new BonusGenerator.BonusSetting { itemType = ItemType.None, weight = 1 },
                new BonusGenerator.BonusSetting { itemType = ItemType.Coin, numItems = 20, weight = 1 },
            };
            return generator;
        }

        public static SpritesSetting Sprites()
        {
            var setting = ScriptableObject.CreateInstance<SpritesSetting>();
            setting.name = "SpritesSetting";
            setting.settings = new SpritesSetting.Setting[0];
            return setting;
        }

        /// <summary>One subtitle a line; each shows a text prefab for two seconds.</summary>
        public static DogDialog Dialog(GameObject prefabs, string name, params string[] lines)
        {
            var dialog = ScriptableObject.CreateInstance<DogDialog>();
            dialog.name = name;
            dialog.subtitles = new DogDialog.SubTitle[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                var content = Build.Label(prefabs, name + i, lines[i]);
                dialog.subtitles[i] = new DogDialog.SubTitle { contentPrefab = content.gameObject, duration = 2f, delay = 0.5f };
            }
            return dialog;
        }

        public static GamePlayManager.TimeSetting Timing()
        {
            return new GamePlayManager.TimeSetting { matchingDelay = 0.3f, clearanceEffectDuration = 1f };
        }

        public static GamePlayManager.PlaySetting Play()
        {
            return new GamePlayManager.PlaySetting { initMovesForFreeShuffles = 3 };
        }

        /// <summary>Seconds until the next mission is ready, by seconds played.</summary>
        public static PlayingClockManager.MissionDelaySetting[] MissionDelays()
        {
            return new[]
            {
                new PlayingClockManager.MissionDelaySetting { playingTime = 10 * 60, nextMissionDelay = 10 },
                new PlayingClockManager.MissionDelaySetting { playingTime = 20 * 60, nextMissionDelay = 60 },
            };
        }

        public static NotificationManager.Reminder Reminder()
        {
            return new NotificationManager.Reminder { delayMinutes = new[] { 60 * 24 }, messages = new[] { "Your dog misses you!" } };
        }

        public static Sprite Blank()
        {
            var texture = new Texture2D(4, 4);
            return Sprite.Create(texture, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        }

        public static AudioClip Clip()
        {
            return new AudioClip { length = 1f };
        }
    }
}
