/*
 * Builds config assets and boards in memory from short layout strings, reading each digit as a
 * face and each '#' or '_' as a tile type. BoardConfig turns the strings into tile rows. Board
 * generates a board from that config and then places each digit's face item directly on its cell.
 * Level reuses BoardConfig and feeds the digits, in reading order, to Fixed generators together
 * with fixed star, candy and badge scoring. Mission gives a collectibles mission matched on one
 * exact name.
 */
using System.Collections.Generic;
using IxroMex.BackEnd;
using IxroMex.Config;
using IxroMex.Core;
using IxroMex.Utils;
using UnityEngine;

namespace IxroMex.Tests
{
    /// <summary>
    /// Config assets filled as the editor holds them. A layout row is a string: a digit is a Normal
    /// tile holding that face, '.' an empty Normal tile, '#' a Block and '_' a Hollow tile.
    /// </summary>
    internal static class Assets
    {
        public static BoardConfig BoardConfig(params string[] layout)
        {
            BoardConfig config = ScriptableObject.CreateInstance<BoardConfig>();
            config.rows = new BoardConfig.TileRow[layout.Length];
            for (int r = 0; r < layout.Length; r++)
            {
                TileType[] data = new TileType[layout[r].Length];
                for (int c = 0; c < data.Length; c++)
                {
                    char cell = layout[r][c];
                    // Every character other than '#' and '_' becomes Normal, so '.' and the digits
                    // give the same tile; the faces are placed separately.
                    data[c] = cell == '#' ? TileType.Block : (cell == '_' ? TileType.Hollow : TileType.Normal);
                }
                config.rows[r] = new BoardConfig.TileRow(data);
            }
            return config;
        }

        public static PairMatchingCollection Faces(int[] sequence)
        {
            PairMatchingCollection faces = ScriptableObject.CreateInstance<PairMatchingCollection>();
            faces.name = "Face";
            faces.generatingType = GeneratingType.Fixed;
            faces.sequences = sequence;
            return faces;
        }

        /// <summary>
        /// The layout's board with its faces put on the tiles.
        /// </summary>
        public static Board Board(params string[] layout)
        {
            Board board = BoardConfig(layout).GenerateBoard();
            // An empty sequence is enough here, because the faces come from the layout's digits
            // below and not from the generator.
            PairMatchingCollection faces = Faces(new int[0]);
            for (int r = 0; r < layout.Length; r++)
            {
                for (int c = 0; c < layout[r].Length; c++)
                {
                    if (char.IsDigit(layout[r][c]))
                    {
                        // Subtracting '0' turns the character into its number, e.g. '3' gives face
                        // 3; the item goes to row r, column c, the cell where the layout character
                        // sits.
                        board[r, c].AddItem(faces.CreateItem(layout[r][c] - '0'));
                    }
                }
            }
            return board;
        }

        /// <summary>
        /// A level whose Fixed generators fill the board row by row with the layout's faces. The
        /// time estimate is secondsPerItem for each cell of the board; no missions.
        /// </summary>
        public static LevelConfig Level(float secondsPerItem, params string[] layout)
        {
            // Collects the digits row by row, left to right, skipping '.', '#' and '_': the layout
            // "1.2", "#3_" gives the sequence 1, 2, 3.
            List<int> sequence = new List<int>();
            foreach (string row in layout)
            {
                foreach (char cell in row)
                {
                    if (char.IsDigit(cell))
                    {
                        sequence.Add(cell - '0');
                    }
                }
            }
            PairMatchingCollection faces = Faces(sequence.ToArray());

            ItemGeneratingConfig items = ScriptableObject.CreateInstance<ItemGeneratingConfig>();
            items.mainCollection = faces;
            // The Park stage draws from the same faces as the main collection, and
            // generatingSequence holds the single entry 0.
            items.secondaryCollectionSettings = new[] { new ItemGeneratingConfig.StageCollection { stage = Stage.Park, collection = faces } };
            items.bonusCollectionSettings = new ItemGeneratingConfig.BonusCollection[0];
            items.generatingType = GeneratingType.Fixed;
            items.generatingSequence = new[] { 0 };

            LevelCompletion completion = ScriptableObject.CreateInstance<LevelCompletion>();
            // Three star tiers with rising rewards: 10, 20 and 30 experience and 1, 2 and 3 coins.
            completion.starsAchivementScore = new[]
            {
                new MissionScore.ScoreScheme { expPoints = 10, coins = 1 },
                new MissionScore.ScoreScheme { expPoints = 20, coins = 2 },
                new MissionScore.ScoreScheme { expPoints = 30, coins = 3 },
            };
            completion.starTiming = new LevelCompletion.StarTimingScheme { estimateTimePerItem = secondsPerItem, estimateMultiplier = 1f };
            completion.candyCollectibleName = "Candy";
            completion.candyScoring = new MissionScore.ScoreScheme { expPoints = 2, coins = 1 };
            completion.badgeCollectibleName = "Badge";
            completion.badgeScoring = new MissionScore.ScoreScheme { expPoints = 5, coins = 0 };

            LevelConfig level = ScriptableObject.CreateInstance<LevelConfig>();
            level.name = "Level1";
            // A fresh BoardConfig built from the same layout, separate from any config that Board
            // creates.
            level.boardConfig = BoardConfig(layout);
            level.itemGeneratorConfig = items;
            level.levelCompletion = completion;
            level.missions = new CollectiblesMission[0];
            level.powerStockQuantityOverride = new LevelConfig.PowerStockQuanityOverride[0];
            level.introSetting = new LevelConfig.IntroSetting();
            return level;
        }

        public static CollectiblesMission Mission(string collectible, int target)
        {
            CollectiblesConfig config = ScriptableObject.CreateInstance<CollectiblesConfig>();
            // Collectibles match by this exact name only; target is how many of them the mission
            // needs.
            config.collectiblesNames = new MatchingSetting(MatchingSetting.Type.Exact, collectible);
            return new CollectiblesMission { collectibles = config, targetQuantity = target };
        }
    }
}
