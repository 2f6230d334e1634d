namespace IxroMex.Core
{
    /// <summary>
    /// Kinds of items, powers and bonuses. None must stay first: a default value means no item. The
    /// names are data too: bonus stacks are stocked under them and parsed back.
    /// </summary>
    public enum ItemType
    {
        None,
        Coin,
        Diamond,
        Hint,
        Shuffle,
        TenSeconds,
        PlayTime,
        SnackTime,
        BonusItem,
        NoFace,
        BubbleLock,
        Clearance
    }
}
