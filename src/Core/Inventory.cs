/*
 * Stack-based inventory: Collectibles is a named count, and Inventory is a list that merges stacks
 * by name and notifies its listeners on every addition.
 */
using System.Collections.Generic;

namespace IxroMex.Core
{
    public class Collectibles
    {
        int quantity;
        readonly string name;

        public Collectibles(string name, int quantity)
        {
            this.name = name;
            this.quantity = quantity;
        }

        public int Quantity
        {
            get
            {
                return quantity;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public void Collect(int count)
        {
            quantity += count;
        }

        public void Remove(int count)
        {
            quantity -= count;
        }

        /// <summary>
        /// Equality and hashing use only the name, so IndexOf in AddToStock finds a stack whatever
        /// its quantity.
        /// </summary>
        public override bool Equals(object other)
        {
            if (other.GetType() == this.GetType())
                return name == ((Collectibles)other).name;
            return false;
        }

        public override int GetHashCode()
        {
            return name.GetHashCode();
        }
    }

    public class Inventory : List<Collectibles>
    {
        public Inventory()
        {
            listeners = new List<ICollectibleListener>();
        }

        public void AddListener(ICollectibleListener listener)
        {
            listeners.Add(listener);
        }

        public void RemoveListener(ICollectibleListener listener)
        {
            listeners.Remove(listener);
        }

        /// <summary>
        /// An existing stack takes in the quantity; otherwise the passed object itself becomes the
        /// stack. Listeners get the incoming object, not the total: with Gem at 2, adding Gem 3
        /// leaves 5 in stock and notifies with 3.
        /// </summary>
        public void AddToStock(Collectibles collectibles)
        {
            int index = IndexOf(collectibles);
            if (index >= 0) this[index].Collect(collectibles.Quantity);
            else Add(collectibles);

            foreach (ICollectibleListener listener in listeners)
                listener.OnCollectibleCollect(collectibles);
        }

        /// <summary>
        /// The index is a list position, not a name.
        /// </summary>
        public int StockQuantity(int index)
        {
            return this[index].Quantity;
        }

        private IList<ICollectibleListener> listeners;
    }
}
