namespace IxroMex.Core
{
    /// <summary>
    /// Asks the generators for itemCount more items; they count it down as they place items, and
    /// the game drops it once it reaches zero.
    /// </summary>
    public abstract class GameItemRequestBase
    {
        public int itemCount;

        protected GameItemRequestBase(int itemCount)
        {
            this.itemCount = itemCount;
        }

        /// <summary>
        /// Adjusts a generated item before it is placed; by default nothing changes.
        /// </summary>
        public virtual void Apply(IItemAttachable item)
        {
        }

        public override string ToString()
        {
            return GetType().Name + "(" + itemCount + ")";
        }
    }
}
