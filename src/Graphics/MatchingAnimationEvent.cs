using System;
using System.Collections.Generic;
using UnityEngine;
using IxroMex.Core;
using IxroMex.Config;

namespace IxroMex.Graphics
{
    /// <summary>
    /// What a matched tile's view plays, one event per tile of the pair. Only the first tile's event
    /// carries the finish event, so the pair reports its finish once.
    /// </summary>
    public class MatchingAnimationEvent : EventArgs
    {
        /// <summary>
        /// What the match did once its animation has played: the power and bonus of the matched items,
        /// what they collected, and where the two tiles meet.
        /// </summary>
        public class FinishEvent : EventArgs
        {
            public ItemType powerType;
            /// <summary>
            /// The bonus type of the pair's bonus item, or null when the pair holds none.
            /// </summary>
            public ItemType? bonusType;
            public List<Collectibles> collectibles;
            public Vector3 position;
        }

        public ItemType powerType;
        public FinishEvent finishEvent;

        /// <summary>
        /// Reads the matched items from tile1, so it must run before Game.ApplyMatching clears the
        /// tiles. [0] is for tile1 and [1] for tile2. The pair meets halfway along the route's middle
        /// leg, in world space.
        /// </summary>
        public static MatchingAnimationEvent[] CreateEvents(Transform boardTransform, MatchingPath path)
        {
            FinishEvent finishEvent = new FinishEvent();
            finishEvent.powerType = GetPowerType(path.tile1);
            BonusMatchingItem bonusItem = path.tile1.FindItem<BonusMatchingItem>();
            finishEvent.bonusType = bonusItem != null ? bonusItem.bonusType : (ItemType?)null;
            finishEvent.collectibles = path.tile1.GetItems<IItemCollectible>().ConvertAll(x => x.Collect());
            // Tiles sit at local (column, row).
            Vector3 middle = (new Vector3(path.col1, path.row1) + new Vector3(path.col2, path.row2)) / 2;
            finishEvent.position = boardTransform.TransformPoint(middle);

            MatchingAnimationEvent first = new MatchingAnimationEvent();
            first.powerType = finishEvent.powerType;
            first.finishEvent = finishEvent;
            MatchingAnimationEvent second = new MatchingAnimationEvent();
            second.powerType = finishEvent.powerType;
            return new MatchingAnimationEvent[] { first, second };
        }

        /// <summary>
        /// The power of the level's power stock whose collection made one of the tile's items, or None.
        /// </summary>
        private static ItemType GetPowerType(Tile tile)
        {
            PowerGeneratingConfig powerConfig = GamePlayManager.Instance.levelConfig.powerGeneratorConfig;
            if (powerConfig != null)
            {
                foreach (PowerGeneratingConfig.ItemStock stock in powerConfig.itemStock)
                {
                    foreach (IItemAttachable item in tile.GetItems<IItemAttachable>())
                    {
                        if (stock.itemCollection.name == item.GetItemGroup())
                        {
                            return stock.powerType;
                        }
                    }
                }
            }
            return ItemType.None;
        }
    }
}
