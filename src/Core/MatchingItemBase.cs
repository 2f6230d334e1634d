/*
 * Base for the item that decides what a tile is for matching purposes: two tiles' items match when
 * their identifiers are equal. It attaches only to renewable tiles, ignores updates by default and
 * returns itself as its clone.
 */
using System;
using IxroMex.BackEnd;
using IxroMex.Config;
using Gamelogic.Extensions.Algorithms;

namespace IxroMex.Core
{
    [Serializable]
    public abstract class MatchingItemBase : IItemMatching
    {
        public ItemIdentifier itemId;

        public abstract void Apply(Tile tile, Game game);

        public MatchingItemBase(ItemIdentifier matchingProps)
        {
            itemId = matchingProps;
        }

        public string GetItemGroup()
        {
            return itemId.group;
        }

        public int GetItemNumber()
        {
            return itemId.number;
        }


        #region IItemAttachable Members 
        /// <summary>
        /// Should be used for checking attachable
        /// All IItemMatching is regarded as normal tile.
        /// This ensure no more than 2 MatchingItems
        /// in the same tile.
        /// </summary>
        /// <param name="normalTile">Regular tile.</param>
        /// <returns></returns>
        public bool Attachable(Tile normalTile)
        {
            return normalTile.IsRenewable;
        }

        #endregion

        #region IMatchable Members 

        /// <summary>
        /// Only another MatchingItemBase can match, and then only when ItemIdentifier equality
        /// holds, so a different subclass with the same id still matches.
        /// </summary>
        public bool Matchable(IItemMatching other)
        {
            if (other is MatchingItemBase)
            {
                MatchingItemBase other_matching = (MatchingItemBase)other;
                return this.itemId.Equals(other_matching.itemId);
            }

            return false;
        }

        #endregion

        public virtual void Update (Tile tile, Game game, GameUpdate updateType)
        {
            //do nothing
        }

        /// <summary>
        /// Returns this same instance, so all clones share any state a subclass adds.
        /// </summary>
        public virtual IItemAttachable Clone()
        {
            return this;
        }

        public override string ToString()
        {
            return "MatchingItemBase("+itemId.ToString()+")";
        }
    }
}
