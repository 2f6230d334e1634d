namespace IxroMex.Core
{
    /// <summary>
    /// Why Board.Update runs: BoardRenew after each match, ElapsedTime every frame.
    /// </summary>
    public enum GameUpdate
    {
        BoardRenew,
        ElapsedTime
    }
}
