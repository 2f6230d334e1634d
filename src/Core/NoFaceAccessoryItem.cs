/*
 * Accessory that counts board renewals and, once the count runs out, removes the pair matching
 * item from its tile, queues a request to place that item again, and removes itself. The original
 * instance also queues a request for a further accessory, carrying numChanges minus one.
 */
using IxroMex.BackEnd;
using IxroMex.Config;
using Gamelogic.Extensions.Algorithms;

using UnityEngine;

namespace IxroMex.Core
{
    public class NoFaceAccessoryItem : AccessoryItemBase
    {
        MatchingSetting applyGroup;
        int numMovesPerChange;
        int numChanges;

        int applyCountDown;
        /// <summary>
        /// Only the constructed original is primary. Clones are not, so they never queue follow-up
        /// requests.
        /// </summary>
        bool primary;

        public NoFaceAccessoryItem(ItemIdentifier itemId, MatchingSetting applyGroup, int numMovesPerChange, int numChanges) : base(itemId)
        {
            this.applyGroup = applyGroup;

            this.numChanges = numChanges;
            this.numMovesPerChange = numMovesPerChange;
            applyCountDown = numMovesPerChange;
            primary = true;
        }

        public void SetNumChanges (int numChanges)
        {
            this.numChanges = numChanges;    
        }

        public override bool Attachable(Tile normalTile)
        {
            if (!base.Attachable(normalTile))
                return false;

            if (normalTile.ContainItem<NoFaceAccessoryItem>())
                return false;

            MatchingItemBase matchable = normalTile.FindItem<MatchingItemBase>();
            if (matchable == null)
                return false;

            return applyGroup.Match(matchable.GetItemGroup());
        }

        public override void Update(Tile tile, Game game, GameUpdate updateType)
        {
            if (updateType == GameUpdate.BoardRenew)
            {
                // Counts down once per BoardRenew, so with numMovesPerChange 3 it acts on the
                // third renewal.
                applyCountDown--;
                if (applyCountDown > 0)
                    return;
                
                PairMatchingItem item = tile.FindItem<PairMatchingItem>();

                // The pair item is taken off only if its group matches and the removal succeeds.
                // The request then carries both the tile and the removed item.
                if (applyGroup.Match(item.GetItemGroup()) && tile.RemoveItem(item, ItemType.NoFace))
                {
                    game.AddItemRequest(new TilePairItemRequest(applyGroup, tile, item));
                }

                tile.RemoveItem(this, ItemType.NoFace);

                // With numChanges 3 it queues a request with 2 and logs New Ghost 2; with
                // numChanges 1 nothing more is queued.
                if (primary && numChanges > 1)
                {
                    UnityEngine.Debug.Log("New Ghost " + (numChanges - 1));
                    game.AddItemRequest(new NoFaceItemRequest(1, numChanges - 1));
                }

                applyCountDown = numMovesPerChange;
            }
        }

        public override void Apply(Tile tile, Game game)
        {
            // do nothing
        }

        public override IItemAttachable Clone()
        {
            // Keeps the current numChanges and settings, but restarts the countdown and marks the
            // copy as not primary.
            return new NoFaceAccessoryItem(itemId, applyGroup, numMovesPerChange, numChanges ) { primary = false };
        }
    }

}
