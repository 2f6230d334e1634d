/*
 * Tracks the balance of one item type, along with the amounts awarded and consumed since the last
 * SetBalance or reset. Award and Consume update both the balance and their own counter.
 */
using System;
using IxroMex.Core;

namespace IxroMex.BackEnd
{
    [Serializable]
    public sealed class PlayerItem
    {
        public ItemType itemType;
        public int balance;
        public int awarded;
        public int consumed;

        public PlayerItem(ItemType name)
        {
            itemType = name;
            balance = 0;
            awarded = 0;
            consumed = 0;
        }

        public void SetBalance(int amount)
        {
            balance = amount;
            ResetAwardConsume();
        }

        public void Award(int amount)
        {
            awarded += amount;
            balance += amount;
        }

        /// <summary>
        /// Nothing stops the balance from going negative. For example, a balance of 3 followed by
        /// Consume(5) gives -2, with consumed at 5.
        /// </summary>
        public void Consume(int amount)
        {
            consumed += amount;
            balance -= amount;
        }

        public void ResetAwardConsume()
        {
            awarded = 0;
            consumed = 0;
        }
    }
}
