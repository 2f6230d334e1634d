/*
 * Lock accessory that turns itself on and off by game time and moves to another tile after each
 * locked phase. ElapsedTime updates drive a timer that keeps it unlocked for nolockTime seconds
 * and then locked for lockTime seconds. When the lock runs out, it removes itself and attaches a
 * fresh clone to a random eligible tile, and that clone starts unlocked.
 */
using System.Collections.Generic;
using IxroMex.BackEnd;
using IxroMex.Config;
using Gamelogic.Extensions.Algorithms;
using UnityEngine;

namespace IxroMex.Core
{
    public class BubbleLockAccessoryItem : LockAccessoryItem
    {
        float lockTime;
        float nolockTime;
        int minAttachableTiles;

        /// <summary>
        /// Time.time at which the current phase started. Zero means the clock is stopped, and the
        /// next ElapsedTime update starts it.
        /// </summary>
        float lastTime;
        bool isLockOn;

        /// <summary>
        /// Starts unlocked with no timer running; the first ElapsedTime update starts the clock.
        /// </summary>
        public BubbleLockAccessoryItem(ItemIdentifier itemId, MatchingSetting applyGroup, float lockTime, float nolockTime, int minAttachableTiles) : base (itemId, applyGroup)
        {
            this.lockTime = lockTime;
            this.nolockTime = nolockTime;
            this.minAttachableTiles = minAttachableTiles;

            lastTime = 0;
            isLockOn = false;
        }

        public override bool Attachable(Tile normalTile)
        {
            if (!base.Attachable(normalTile))
                return false;

            if (normalTile.ContainItem<BubbleLockAccessoryItem>())
                return false;

            MatchingItemBase matchable = normalTile.FindItem<MatchingItemBase>();
            if (matchable == null)
                return false;

            return applyGroup.Match(matchable.GetItemGroup());
        }

        public override void Update(Tile tile, Game game, GameUpdate updateType)
        {
            if (updateType == GameUpdate.ElapsedTime)
            {
                // Every phase change resets lastTime to zero, so each phase starts one update
                // after the switch. For example, with nolockTime 5 and lockTime 3: the clock
                // starts at t=1, the lock turns on at t>=6, the clock restarts on the next update,
                // and the lock ends about 3 seconds after that.
                if ( lastTime == 0)
                {
                    lastTime = Time.time;
                    return;
                }

                float elapsedTime = Time.time - lastTime;
                if (isLockOn)
                {
                    if (elapsedTime >= lockTime)
                    {
                        isLockOn = false;
                        lastTime = 0;

                        // The lock is removed before cloning and searching, so the tile it leaves
                        // no longer counts as already holding a bubble lock.
                        tile.RemoveItem(this, ItemType.BubbleLock);

                        IItemAttachable newItem = this.Clone();
                        IList<Tile> attachableTiles = game.board.GetAttachableTiles(newItem, false);
                        // Needs strictly more than minAttachableTiles candidates. Otherwise the
                        // lock stays off the board and only a warning is logged.
                        if (attachableTiles.Count > minAttachableTiles)
                        {
                            Tile tileToAttach = attachableTiles.RandomItem();
                            tileToAttach.AddItem(newItem);
                        }
                        else
                            Debug.LogWarning("Failed to change lock - not enough tiles to add");
                    }
                }
                else
                {
                    if (elapsedTime >= nolockTime)
                    {
                        isLockOn = true;
                        lastTime = 0;
                    }
                }
            }
        }

        public override bool IsLocked()
        {
            return isLockOn;
        }

        public override IItemAttachable Clone()
        {
            return new BubbleLockAccessoryItem(itemId, applyGroup, lockTime, nolockTime, minAttachableTiles);
        }

    }
}
