namespace IxroMex.Core
{
    /// <summary>
    /// Asks for NoFace ghosts that each carry numChanges further changes.
    /// </summary>
    public class NoFaceItemRequest : GameItemRequestBase
    {
        private readonly int numChanges;

        public NoFaceItemRequest(int itemCount, int numChanges) : base(itemCount)
        {
            this.numChanges = numChanges;
        }

        public override void Apply(IItemAttachable item)
        {
            NoFaceAccessoryItem noFace = item as NoFaceAccessoryItem;
            if (noFace != null)
                noFace.SetNumChanges(numChanges);
        }
    }
}
