using System;

namespace IxroMex.Graphics
{
    /// <summary>
    /// A new match has started on a freshly filled board.
    /// </summary>
    public class GameStartEvent : EventArgs
    {
    }
}
