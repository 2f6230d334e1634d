/*
 * Matching item whose effect is handed to a ClearancePower, built once in the constructor from the
 * applyTo setting and a fixed second argument.
 */
using IxroMex.BackEnd;
using IxroMex.Config;

namespace IxroMex.Core
{
    public class ClearanceMatchingItem: MatchingItemBase
    {
        ClearancePower power;

        public ClearanceMatchingItem(ItemIdentifier itemId, MatchingSetting applyTo): base(itemId)
        {
            power = new ClearancePower(applyTo, 9999);
        }

        public override void Apply(Tile tile, Game game)
        {
            power.Apply(tile, game);
        }

    }
}
