/*
 * Builds the game's starting config: ScriptableObject assets, plain settings objects and prefabs,
 * one public method for each. Small private helpers (Reward, Collection, Items, Draw, Group,
 * Blank) are combined by the public methods. Level makes a complete one-row level from new board,
 * item and completion assets. PowerLevel and Pockets start from a Level result and then rewrite
 * its generators or its board. The only shared state is the static Candies asset, created once
 * with the class, so every level's collectibles mission points at the same object. Server stocks
 * the server's reply queue with JSON strings that Script and Data wrap in a status envelope.
 */
using Gamelogic.Extensions;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.Graphics;
using IxroMex.Utils;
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
        /// <summary>
        /// Tutorials first, then three more milestones (Powers holds every kind of item, Pockets runs out of moves),
        /// then generated missions.
        /// </summary>
        public static PlayingProgressConfig Progress()
        {
            var config = ScriptableObject.CreateInstance<PlayingProgressConfig>();
            config.name = "PlayingProgressConfig";
            // The milestone list below starts with exactly two tutorial levels, matching this
            // count.
            config.numTutorials = 2;
            config.maxPlayingMissions = 3;
            config.numMissionsPerCrazyGame = 5;
            // Each Milestone call builds its own level assets, so no two milestones share a board
            // or item config. Ids 1 to 5 give stage numbers 0, 1, 2, 0, 1 through (id - 1) % 3.
            config.milestones = new[]
            {
                Milestone(1, Level("Tutorial1", 4), Reward(ItemType.Coin, 20)),
                Milestone(2, Level("Tutorial2", 6), Reward(ItemType.Hint, 2)),
                Milestone(3, Level("Park1", 6), Reward(ItemType.Shuffle, 1)),
                Milestone(4, PowerLevel("Powers"), Reward(ItemType.TenSeconds, 1)),
                Milestone(5, Pockets("Pockets"), Reward(ItemType.Coin, 50)),
            };
            // Every entry calls Level again, so each difficulty owns fresh assets. Easy has two
            // levels, of 6 and 8 tiles; Normal has one, of 10.
            config.difficultyLevelConfigs = new[]
            {
                new PlayingProgressConfig.DifficultyLevelConfig { difficulty = MissionDifficulty.Easy, levelConfigs = new[] { Level("Easy1", 6), Level("Easy2", 8) } },
                new PlayingProgressConfig.DifficultyLevelConfig { difficulty = MissionDifficulty.Normal, levelConfigs = new[] { Level("Normal1", 10) } },
            };
            config.crazyLevelConfigs = new[] { Level("Crazy1", 12) };
            // Three stages are listed here, matching the % 3 that Milestone uses to spread
            // missions over stage numbers 0 to 2.
            config.stages = new[] { Stage.Park, Stage.Beach, Stage.Forest };
            return config;
        }

        /// <summary>Milestones go round the stages, so the missions on the map at once stand on different spots.</summary>
        static Milestone Milestone(int id, LevelConfig level, Reward reward)
        {
            // Worked example: id 4 gives (4 - 1) % 3 = 0, and id 5 gives 1. Ids must start at 1,
            // because in C# id 0 would give -1 % 3 = -1. levelConfigName copies the level asset's
            // name, so the mission's name and its config always agree.
            var mission = new MissionData { id = id, stage = (Stage)((id - 1) % 3), difficulty = MissionDifficulty.Easy, levelConfig = level, levelConfigName = level.name };
            return new Milestone { mission = mission, rewards = new[] { reward } };
        }

        static Reward Reward(ItemType item, int amount)
        {
            // The type is fully qualified because, inside this class, the bare name Reward refers
            // to this method rather than to the type.
            return new Reward { rewardType = IxroMex.BackEnd.Reward.RewardType.Items, itemType = item, amount = amount };
        }

        /// <summary>
        /// A level of one row of Normal tiles: any two tiles of a single row connect around the outside, so every
        /// fill has a move. Items come in pairs from two small collections.
        /// </summary>
        public static LevelConfig Level(string name, int tiles)
        {
            // A row of Normal tiles only. With tiles = 6, the board is one row of six Normal
            // tiles.
            var row = new TileType[tiles];
            for (int i = 0; i < tiles; i++)
            {
                row[i] = TileType.Normal;
            }
            var board = ScriptableObject.CreateInstance<BoardConfig>();
            board.name = name + "Board";
            // The board holds a single TileRow, so a level's tile count is simply the tiles
            // argument.
            board.rows = new[] { new BoardConfig.TileRow(row) };

            var items = ScriptableObject.CreateInstance<ItemGeneratingConfig>();
            items.name = name + "Items";
            // The main collection draws numbers 1 to 3. The secondary collection is set only for
            // Stage.Park.
            items.mainCollection = Collection("Toy", 3);
            items.secondaryCollectionSettings = new[] { new ItemGeneratingConfig.StageCollection { stage = Stage.Park, collection = Collection("Treat", 3) } };
            // An empty array rather than null, so the level has no bonus collections unless
            // PowerLevel adds a default one.
            items.bonusCollectionSettings = new ItemGeneratingConfig.BonusCollection[0];

            var completion = ScriptableObject.CreateInstance<LevelCompletion>();
            completion.name = name + "Completion";
            completion.starTiming = new LevelCompletion.StarTimingScheme { estimateTimePerItem = 10 };
            // Three schemes in rising order of points and coins: 10/5, 20/10, then 30/20.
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
            // Empty arrays give a plain level with no missions and no stock overrides. PowerLevel
            // replaces the missions array.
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
            // A Continuous range of MinMaxInt(1, count). For Collection("Toy", 3) this gives items
            // numbered 1, 2 and 3.
            collection.itemSetting = new IntArraySetting { settingType = IntArraySetting.Type.Continuous, continousRange = new MinMaxInt(1, count) };
            return collection;
        }

        /// <summary>The candies that missions count: one asset, named by the levels' missions and the play scene's counter.</summary>
        public static readonly CollectiblesConfig Candies = CandyConfig();

        /// <summary>
        /// Called only by the static initializer of Candies, so this asset is made once and shared.
        /// The StartsWith group uses "Candy", the same name that PowerLevel gives its collectible
        /// collection and its candyCollectibleName.
        /// </summary>
        static CollectiblesConfig CandyConfig()
        {
            var config = ScriptableObject.CreateInstance<CollectiblesConfig>();
            config.name = "Candies";
            config.collectiblesNames = Group("Candy");
            return config;
        }

        static MatchingSetting Group(string name)
        {
            // Used both for the candy names and for the applyGroup of every power and accessory
            // collection in PowerLevel.
            return new MatchingSetting(MatchingSetting.Type.StartsWith, name);
        }

        /// <summary>
        /// A row of 12 where every kind of item turns up, put down as drawn: three pairs of toys, two of treats and a
        /// bonus pair that gives the player an item. Candies on two toy pairs count for the mission (2); after the
        /// first match a snack pair asks for two new toys, after the second a clearance pair clears every toy, candies
        /// too; ghosts change the faces of treats after three matches; a bubble locks a toy now and then.
        /// </summary>
        public static LevelConfig PowerLevel(string name)
        {
            // Level returns new assets, so rewriting its item config and completion here changes
            // no other level.
            LevelConfig level = Level(name, 12);
            ItemGeneratingConfig items = level.itemGeneratorConfig;
            items.generatingType = GeneratingType.Fixed;
            // One entry per tile, 12 in all. 0 appears six times (three toy pairs), 1 appears four
            // times (two treat pairs) and 2 appears twice (the bonus pair). The counts must stay
            // even and must add up to the row's 12 tiles.
            items.generatingSequence = new[] { 0, 0, 1, 1, 2, 2, 0, 0, 1, 1, 0, 0 };
            // Numbers come in adjacent equal pairs, so every two draws in a row give a matching
            // pair.
            Draw(items.mainCollection, 1, 1, 2, 2, 3, 3);
            // The treat collection lists three pairs, although the sequence above has only four
            // treat slots.
            Draw(items.secondaryCollectionSettings[0].collection, 1, 1, 2, 2, 3, 3);
            var bonus = Items<BonusMatchingCollection>("Bonus");
            // The bonus collection's range is 1 to 1, so both draws give item 1 and form the bonus
            // pair.
            Draw(bonus, 1, 1);
            // Every setting has weight 1, so none is favoured. Coin gives 10 items where the
            // others give 1.
            bonus.bonusSettings = new[]
            {
                new BonusMatchingCollection.BonusSetting { itemType = ItemType.Hint, numItems = 1, weight = 1 },
                new BonusMatchingCollection.BonusSetting { itemType = ItemType.Shuffle, numItems = 1, weight = 1 },
                new BonusMatchingCollection.BonusSetting { itemType = ItemType.TenSeconds, numItems = 1, weight = 1 },
                new BonusMatchingCollection.BonusSetting { itemType = ItemType.Coin, numItems = 10, weight = 1 },
            };
            items.defaultBonusCollection = bonus;

            var collectibles = ScriptableObject.CreateInstance<CollectibleGeneratingConfig>();
            collectibles.name = name + "Collectibles";
            // Named "Candy" so that the shared Candies group (StartsWith "Candy") and
            // candyCollectibleName both refer to this collection.
            collectibles.mainCollectibles = Items<CollectibleItemCollection>("Candy");
            collectibles.randomSettings = new[]
            {
                new CollectibleGeneratingConfig.RandomGeneratorSetting
                {
                    // maxRenewTiles equals the 12 tiles of this row.
                    maxRenewTiles = 12, generatedItems = new[] { new WeightedInt { value = 0, weight = 1 }, new WeightedInt { value = 0, weight = 1 } },
                },
            };
            level.collectibleGeneratorConfig = collectibles;
            // Uses the shared Candies asset, not a new one; the mission needs 2 candies.
            level.missions = new[] { new CollectiblesMission { collectibles = Candies, targetQuantity = 2 } };
            level.levelCompletion.candyCollectibleName = "Candy";
            level.levelCompletion.candyScoring = new MissionScore.ScoreScheme { expPoints = 5, coins = 5 };

            var clearance = Items<ClearancePowerCollection>("Clearance");
            clearance.applyGroup = Group("Toy");
            // Snack and clearance both apply to the "Toy" group; snack sets a spawnCount of 2.
            var snack = Items<SpawningPowerCollection>("Snack");
            snack.applyGroup = Group("Toy");
            snack.spawnCount = 2;
            var powers = ScriptableObject.CreateInstance<PowerGeneratingConfig>();
            powers.name = name + "Powers";
            // One of each power. Both share the same clearance bounds of 0.15 to 1.
            powers.itemStock = new[]
            {
                new PowerGeneratingConfig.ItemStock { powerType = ItemType.SnackTime, itemCollection = snack, minBoardClearance = 0.15f, maxBoardClearance = 1, quantity = 1 },
                new PowerGeneratingConfig.ItemStock { powerType = ItemType.PlayTime, itemCollection = clearance, minBoardClearance = 0.15f, maxBoardClearance = 1, quantity = 1 },
            };
            level.powerGeneratorConfig = powers;

            var ghost = Items<NoFacePowerCollection>("Ghost");
            ghost.applyGroup = Group("Treat");
            // Ghosts act on the "Treat" group: one change every 3 moves, 2 changes in all.
            ghost.numMovesPerChange = 3;
            ghost.numChanges = 2;
            var bubble = Items<BubbleLockCollection>("Bubble");
            bubble.applyGroup = Group("Toy");
            // Random ranges: locked for 4 to 6, then unlocked for 6 to 10.
            bubble.lockTime = new MinMaxFloat(4, 6);
            bubble.nolockTime = new MinMaxFloat(6, 10);
            bubble.minAttachableTiles = 1;
            var accessories = ScriptableObject.CreateInstance<AccessoryGeneratingConfig>();
            accessories.name = name + "Accessories";
            // Only the ghost sets generateInPair, and its maxBoardClearance of 0.5 is lower than
            // the bubble's 1.
            accessories.itemStock = new[]
            {
                new AccessoryGeneratingConfig.ItemStock { powerType = ItemType.NoFace, itemCollection = ghost, maxBoardClearance = 0.5f, quantity = 1, generateInPair = true },
                new AccessoryGeneratingConfig.ItemStock { powerType = ItemType.BubbleLock, itemCollection = bubble, maxBoardClearance = 1, quantity = 1 },
            };
            level.accessoryGeneratorConfig = accessories;
            return level;
        }

        /// <summary>The collection draws these numbers in turn.</summary>
        static void Draw(TileItemCollection collection, params int[] numbers)
        {
            // The type and the sequence are always set together, so every collection passed here
            // ends up Fixed with exactly the numbers given.
            collection.generatingType = GeneratingType.Fixed;
            collection.sequences = numbers;
        }

        /// <summary>Items of a collection, all numbered 1.</summary>
        static T Items<T>(string name) where T : TileItemCollection
        {
            var collection = ScriptableObject.CreateInstance<T>();
            collection.name = name;
            // A range of 1 to 1, so every item in these collections carries the number 1; Draw
            // sequences of 1 fit that range.
            collection.itemSetting = new IntArraySetting { settingType = IntArraySetting.Type.Continuous, continousRange = new MinMaxInt(1, 1) };
            return collection;
        }

        /// <summary>
        /// Four pairs walled in pockets and one open pair, put down as drawn. Each match leaves no move: the board is
        /// shuffled for free up to the third match; after the fourth the revive popup offers a shuffle.
        /// </summary>
        public static LevelConfig Pockets(string name)
        {
            // '#' is a Block and any other character is a Normal tile whose face is that digit.
            // The first five rows are 9 wide and the last row is 2 wide. Only the last row's "11"
            // pair is open.
            string[] layout = { "#########", "#2#2#3#3#", "#########", "#4#4#5#5#", "#########", "11" };
            // Level(name, 2) supplies the item and completion assets. Its one-row board is then
            // replaced by the layout.
            LevelConfig level = Level(name, 2);
            var faces = new System.Collections.Generic.List<int>();
            level.boardConfig.rows = new BoardConfig.TileRow[layout.Length];
            for (int r = 0; r < layout.Length; r++)
            {
                var row = new TileType[layout[r].Length];
                for (int c = 0; c < row.Length; c++)
                {
                    // Any character other than '#' becomes Normal. Each such character must
                    // therefore be a digit, because its face is read as c - '0'.
                    row[c] = layout[r][c] == '#' ? TileType.Block : TileType.Normal;
                    if (row[c] == TileType.Normal)
                    {
                        // Character arithmetic: '2' - '0' = 2. Faces are collected row by row,
                        // left to right. Here they come out as 2,2,3,3,4,4,5,5,1,1: ten faces for
                        // ten Normal tiles.
                        faces.Add(layout[r][c] - '0');
                    }
                }
                level.boardConfig.rows[r] = new BoardConfig.TileRow(row);
            }
            // The draw order follows the layout's reading order, so each Normal tile gets the
            // digit written at its place.
            Draw(level.itemGeneratorConfig.mainCollection, faces.ToArray());
            // Set on the level's item config after Draw has set the main collection, so both the
            // config and the collection are Fixed.
            level.itemGeneratorConfig.generatingType = GeneratingType.Fixed;
            level.itemGeneratorConfig.generatingSequence = new[] { 0 };
            return level;
        }

        /// <summary>A level's rewards come when the player leaves it; the last level repeats with the cap rewards.</summary>
        public static ExpLevelConfig ExpLevels()
        {
            var config = ScriptableObject.CreateInstance<ExpLevelConfig>();
            config.name = "ExpLevelConfig";
            // minExpPoints rises through 0, 50 and 150, below the cap of 200. The last level's own
            // rewards list is empty.
            config.levels = new[]
            {
                new ExpLevelConfig.Level { minExpPoints = 0, rewards = new[] { Reward(ItemType.Coin, 50) } },
                new ExpLevelConfig.Level { minExpPoints = 50, rewards = new[] { Reward(ItemType.Coin, 100), Reward(ItemType.Hint, 1) } },
                new ExpLevelConfig.Level { minExpPoints = 150, rewards = new Reward[0] },
            };
            config.capLevelExpPoints = 200;
            config.capLevelRewards = new[] { Reward(ItemType.Coin, 100) };
            return config;
        }

        /// <summary>
        /// A prefab per breed: the breed's Spriter rig (silent here), its art a caption with the breed. CreateDog puts
        /// it under a DogNPCAnimation, which drives it.
        /// </summary>
        public static DogBreedSetting DogBreeds(GameObject prefabs)
        {
            var setting = ScriptableObject.CreateInstance<DogBreedSetting>();
            setting.name = "DogBreedSetting";
            // GetValues returns every DogBreed value, so there is one prefab entry per breed, in
            // enum order.
            var breeds = (DogBreed[])System.Enum.GetValues(typeof(DogBreed));
            setting.prefabs = new DogBreedSetting.DogBreedPrefab[breeds.Length];
            for (int i = 0; i < breeds.Length; i++)
            {
                // The rig and the UI image go under the given holder. Under Build's inactive
                // Prefabs holder, their scripts wake only in clones. Object names are the breed
                // plus "Rig" or "Image".
                var rig = Build.Add<SpriterDotNetBehaviour>(prefabs, breeds[i] + "Rig");
                Build.Label(rig.gameObject, "Art", "(" + breeds[i] + " dog)");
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
            // The category strings "Small" and "Large" are the keys that each dog setting below
            // must repeat.
            config.categories = new[]
            {
                new DogShoppingConfig.DogCategory { category = "Small", title = "Small dogs" },
                new DogShoppingConfig.DogCategory { category = "Large", title = "Large dogs" },
            };
            // Price, diamond price and unlockLevel all rise together from Beagle to
            // GoldenRetriever.
            config.dogSettings = new[]
            {
                Dog("Beagle", "Small", 20, 2, 1),
                Dog("Corgi", "Small", 400, 4, 2),
                Dog("Poodle", "Large", 500, 5, 3),
                Dog("GoldenRetriever", "Large", 800, 8, 4),
            };
            return config;
        }

        static DogShoppingConfig.DogSetting Dog(string breed, string category, int price, int diamonds, int unlockLevel)
        {
            // Every dog gets the same height range of 30 to 60 and weight range of 8 to 30, plus
            // its own new Blank sprite.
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
            // Each card's unlockLevel string must equal an UnlockLevel.level below: "class1" and
            // "class2" each appear in both lists.
            config.cardSettings = new[]
            {
                new DogCardConfig.DogCard { id = "beagle-1", breed = "Beagle", thumbnail = Blank(), pictureUrl = "", unlockLevel = "class1" },
                new DogCardConfig.DogCard { id = "corgi-1", breed = "Corgi", thumbnail = Blank(), pictureUrl = "", unlockLevel = "class2" },
            };
            // Each unlock level calls Level for its own challenge assets, all played on
            // Stage.Park.
            config.unlockConfig = new[]
            {
                new DogCardConfig.UnlockLevel { level = "class1", config = Level("Challenge1", 4), playingStage = Stage.Park },
                new DogCardConfig.UnlockLevel { level = "class2", config = Level("Challenge2", 6), playingStage = Stage.Park },
            };
            return config;
        }

        public static ProductComboSetting Products()
        {
            var setting = ScriptableObject.CreateInstance<ProductComboSetting>();
            setting.name = "ProductComboSetting";
            // Three products. combo.starter carries two item settings through Product's params
            // array, and combo.free has a price of 0.
            setting.products = new[]
            {
                Product("coins.small", 0.99f, new ProductComboSetting.ItemSetting { itemType = ItemType.Coin, amount = 500 }),
                Product("combo.starter", 2.99f, new ProductComboSetting.ItemSetting { itemType = ItemType.Coin, amount = 1000 },
                    new ProductComboSetting.ItemSetting { itemType = ItemType.Hint, amount = 5 }),
                Product("combo.free", 0f, new ProductComboSetting.ItemSetting { itemType = ItemType.Coin, amount = 100 }),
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
            // An empty array, not null: no network has an identity button prefab.
            setting.settings = new PrefabsSetting.Setting[0];
            return setting;
        }

        /// <summary>The identity button's sign-in button (SignIn), shown while offline.</summary>
        public static SocialButtonSetting SignInButtons(GameObject prefabs)
        {
            // The "SignInButton" object is the prefab, with an animated "SignIn" child. The object
            // is registered under the name "Anonymous".
            var button = Build.Child(prefabs, "SignInButton");
            Build.Animated(button, "SignIn");
            var setting = ScriptableObject.CreateInstance<SocialButtonSetting>();
            setting.name = "SignInButtonSetting";
            setting.settings = new[] { new PrefabsSetting.Setting { name = "Anonymous", prefab = button } };
            return setting;
        }

        /// <summary>Item names in messages, one and several.</summary>
        public static StringsSetting ItemNames()
        {
            var setting = ScriptableObject.CreateInstance<StringsSetting>();
            setting.name = "ItemNames";
            // Keys spell the ItemType member names Hint and Shuffle, each with a singular and a
            // plural value.
            setting.mapping = new System.Collections.Generic.List<StringsSetting.Setting>
            {
                new StringsSetting.Setting { key = "Hint", value = "a hint", valueInPlural = "hints" },
                new StringsSetting.Setting { key = "Shuffle", value = "a shuffle", valueInPlural = "shuffles" },
            };
            setting.defaultValue = "an item";
            setting.defaultPlural = "items";
            return setting;
        }

        /// <summary>What a social share may give: nothing or some coins, evenly.</summary>
        public static BonusGenerator ShareBonus()
        {
            var generator = ScriptableObject.CreateInstance<BonusGenerator>();
            generator.name = "ShareBonus";
            // None and 20 coins each hold weight 1 out of a total of 2.
            generator.bonusSettings = new[]
            {
                new BonusGenerator.BonusSetting { itemType = ItemType.None, weight = 1 },
                new BonusGenerator.BonusSetting { itemType = ItemType.Coin, numItems = 20, weight = 1 },
            };
            return generator;
        }

        /// <summary>The spin wheel's slices; the gift box slice draws from GiftBoxBonus.</summary>
        public static BonusGenerator WheelBonus()
        {
            var generator = ScriptableObject.CreateInstance<BonusGenerator>();
            generator.name = "WheelBonus";
            // The weights total 8: coins hold 3, hints and shuffles 2 each, and the BonusItem
            // slice 1.
            generator.bonusSettings = new[]
            {
                new BonusGenerator.BonusSetting { itemType = ItemType.Coin, numItems = 50, weight = 3 },
                new BonusGenerator.BonusSetting { itemType = ItemType.Hint, numItems = 1, weight = 2 },
                new BonusGenerator.BonusSetting { itemType = ItemType.Shuffle, numItems = 1, weight = 2 },
                new BonusGenerator.BonusSetting { itemType = ItemType.BonusItem, weight = 1 },
            };
            return generator;
        }

        public static BonusGenerator GiftBoxBonus()
        {
            var generator = ScriptableObject.CreateInstance<BonusGenerator>();
            generator.name = "GiftBoxBonus";
            // Three equal weights of 1: two diamonds, two TenSeconds or 200 coins.
            generator.bonusSettings = new[]
            {
                new BonusGenerator.BonusSetting { itemType = ItemType.Diamond, numItems = 2, weight = 1 },
                new BonusGenerator.BonusSetting { itemType = ItemType.TenSeconds, numItems = 2, weight = 1 },
                new BonusGenerator.BonusSetting { itemType = ItemType.Coin, numItems = 200, weight = 1 },
            };
            return generator;
        }

        /// <summary>A picture per stage, for the mission rows and cards.</summary>
        public static LocationIcons Locations()
        {
            var icons = ScriptableObject.CreateInstance<LocationIcons>();
            icons.name = "LocationIcons";
            // GetNames yields one setting per Stage name, in enum order. Each setting gets one new
            // blank sprite.
            string[] stages = System.Enum.GetNames(typeof(Stage));
            icons.settings = new SpritesSetting.Setting[stages.Length];
            for (int i = 0; i < stages.Length; i++)
            {
                icons.settings[i] = new SpritesSetting.Setting { name = stages[i], sprites = new[] { Blank() } };
            }
            return icons;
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
            // One subtitle per line. The label prefabs are named name plus index, so name "Hello"
            // with two lines gives "Hello0" and "Hello1".
            dialog.subtitles = new DogDialog.SubTitle[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                var content = Build.Label(prefabs, name + i, lines[i]);
                // Each subtitle has a delay of 0.5 and a duration of 2.
                dialog.subtitles[i] = new DogDialog.SubTitle { contentPrefab = content.gameObject, duration = 2f, delay = 0.5f };
            }
            return dialog;
        }

        public static GamePlayManager.TimeSetting Timing()
        {
            // A matching delay of 0.3 and a clearance effect duration of 1.
            return new GamePlayManager.TimeSetting { matchingDelay = 0.3f, clearanceEffectDuration = 1f };
        }

        public static GamePlayManager.PlaySetting Play()
        {
            // Three moves, matching Pockets, where the shuffle is free up to the third match.
            return new GamePlayManager.PlaySetting { initMovesForFreeShuffles = 3 };
        }

        /// <summary>Seconds until the next mission is ready, by seconds played.</summary>
        public static PlayingClockManager.MissionDelaySetting[] MissionDelays()
        {
            // playingTime is in seconds: 10 * 60 = 600 and 20 * 60 = 1200. These give delays of 10
            // and 60 seconds.
            return new[]
            {
                new PlayingClockManager.MissionDelaySetting { playingTime = 10 * 60, nextMissionDelay = 10 },
                new PlayingClockManager.MissionDelaySetting { playingTime = 20 * 60, nextMissionDelay = 60 },
            };
        }

        public static NotificationManager.Reminder Reminder()
        {
            // 60 * 24 = 1440 minutes. The {name} and {pronoun2} placeholders are left in the
            // message text here.
            return new NotificationManager.Reminder { delayMinutes = new[] { 60 * 24 }, messages = new[] { "{name} misses you! Come and play with {pronoun2}." } };
        }

        public static Sprite Blank()
        {
            // Each call makes a new 4x4 texture and a sprite covering all of it, with its pivot at
            // the centre.
            var texture = new Texture2D(4, 4);
            return Sprite.Create(texture, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        }

        public static AudioClip Clip()
        {
            // Each call returns a new one-second clip, so no two breeds share one.
            return new AudioClip { length = 1f };
        }

        /// <summary>
        /// What the game's server holds for the player: friends and messages (sent once an account is connected),
        /// a player to find, the leaderboards, the answer to an item request, the global config (the values the
        /// scripts otherwise default to) and the achievements with their milestones.
        /// </summary>
        public static void Server()
        {
            // Every reply is registered under the name of the server call it answers. The JSON
            // uses single quotes, which Data turns into double quotes.
            BrainCloud.BrainCloudServer.Queue("LoadSocialData", Script("{'friends':[{'playerId':'f1','name':'Ann','pictureUrl':''}],"
                + "'yourMessages':[{'entityId':'g1','updatedAt':2,'data':{'item':'Shuffle','quantity':2,'sender':{'playerId':'f1','playerName':'Ann','pictureUrl':''}}}],"
                + "'friendMessages':[{'userId':'f1','entities':[{'entityId':'r9','updatedAt':3,'data':{'item':'Hint','quantity':1}}]}]}"));
            BrainCloud.BrainCloudServer.Queue("FindUsersBySubstrName", Data("{'matches':[{'profileId':'p7','profileName':'Bobby','pictureUrl':''}]}"));
            BrainCloud.BrainCloudServer.Queue("LoadAllLeaderboards", Script("{'global':[{'leaderboardId':'stars','leaderboard':["
                + "{'playerId':'z','playerName':'Zed','pictureUrl':'','score':900,'rank':1}]}],"
                + "'social':[{'leaderboardId':'stars','leaderboard':[{'playerId':'f1','name':'Ann','pictureUrl':'','score':40}]}]}"));
            BrainCloud.BrainCloudServer.Queue("RequestItem", Script("{'entityId':'r1','updatedAt':1,'data':{'item':'Hint','quantity':1}}"));
            // Each global config entry sits under an arbitrary key (a to g) and holds a name and a
            // string value.
            BrainCloud.BrainCloudServer.Queue("LoadGlobalConfig", Script("{'a':{'name':'overheat_time','value':'1800'},'b':{'name':'cooling_time','value':'600'},"
                + "'c':{'name':'resting_scale','value':'0.5'},'d':{'name':'overheat_recycle_time','value':'60'},'e':{'name':'login_reminder','value':'1'},"
                + "'f':{'name':'login_reward_coins','value':'100'},'g':{'name':'rating_reminder','value':'0.1'}}"));
            // Assigned directly rather than queued, so it does not pass through Data. It therefore
            // needs its own single-to-double quote Replace and gets no status envelope.
            BrainCloud.BrainCloudServer.Gamification = ("{'achievements':[{'achievementId':'first','title':'First steps','description':'Win stars','imageUrl':''}],"
                + "'milestones':[{'id':'m1','title':'Stars','description':'Win 6 stars','category':'play','status':'UNLOCKED',"
                + "'thresholds':{'playerStatistics':{'statistics':{'stars':6}}},'rewards':{'achievement':'first','currency':{'BasicCoin':50}}}]}").Replace('\'', '"');
        }

        static string Data(string json)
        {
            // Worked example: Data("{'a':1}") returns {"status":200,"data":{"a":1}}. Every single
            // quote is swapped, so no value passed here can contain an apostrophe.
            return "{\"status\":200,\"data\":" + json.Replace('\'', '"') + "}";
        }

        static string Script(string json)
        {
            // This nests the JSON under response.scriptReturn with scriptSuccess true. Data then
            // adds the envelope and converts the quotes of the whole string in one pass.
            return Data("{'response':{'scriptSuccess':true,'scriptReturn':" + json + "}}");
        }
    }
}
