namespace IxroMex.Core
{
    /// <summary>
    /// An item that decides whether two tiles match.
    /// </summary>
    public interface IItemMatching : IItemAttachable
    {
        bool Matchable(IItemMatching other);
    }
}
