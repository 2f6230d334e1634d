namespace IxroMex.Core
{
    /// <summary>
    /// States a Game reports through IGameStateChange. PairUnmatchable: the items don't match or a
    /// tile is locked; PairMismatched: they match but no route joins them.
    /// </summary>
    public enum GameState
    {
        NewGame,
        NoSelection,
        TileSelected,
        PairSelected,
        PairUnmatchable,
        PairMismatched,
        PairMatched,
        MatchingApplied,
        BoardUpdated,
        GameWin,
        GameLose,
        NoMoves,
        Revived
    }
}
