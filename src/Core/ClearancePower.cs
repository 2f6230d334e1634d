using System.Collections.Generic;

namespace IxroMex.Core
{
    /// <summary>
    /// Clears up to limit tiles whose matching item's group is in applyTo, removing every item on
    /// them with Clearance as the cause.
    /// </summary>
    public class ClearancePower
    {
        private readonly MatchingSetting applyTo;
        private readonly int limit;

        public ClearancePower(MatchingSetting applyTo, int limit)
        {
            this.applyTo = applyTo;
            this.limit = limit;
        }

        public void Apply(Tile tile, Game game)
        {
            IList<Tile> targets = game.board.GetTiles(IsTarget);
            for (int i = 0; i < targets.Count && i < limit; i++)
                foreach (IItemAttachable item in targets[i].GetItems<IItemAttachable>())
                    targets[i].RemoveItem(item, ItemType.Clearance);
        }

        private bool IsTarget(Tile tile)
        {
            MatchingItemBase matchable = tile.FindItem<MatchingItemBase>();
            return matchable != null && applyTo.Match(matchable.GetItemGroup());
        }
    }
}
