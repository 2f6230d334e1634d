/*
 * Matching item that, when applied, adds a stack of numItems of its bonus type to the game's bonus
 * inventory.
 */
using IxroMex.BackEnd;
using IxroMex.Config;
using Gamelogic.Extensions.Algorithms;


namespace IxroMex.Core
{
    public class BonusMatchingItem : MatchingItemBase, IItemCollectible
    {
        public readonly ItemType bonusType;
        public readonly int numItems;

        public BonusMatchingItem(ItemIdentifier itemId, ItemType bonus, int numItems) : base(itemId)
        {
            this.bonusType = bonus;
            this.numItems = numItems;
        }

        public override void Apply(Tile tile, Game game)
        {
            game.bonusCollections.AddToStock(Collect());
        }

        public Collectibles Collect()
        {
            // The stack is named after the enum member, so Inventory merges repeated bonuses of
            // one type into one stack: two 3-item bonuses become a single stack of 6.
            return new Collectibles(bonusType.ToString(), numItems);
        }

    }
}
