using System;

namespace IxroMex.Graphics
{
    /// <summary>
    /// The match is paused. The reason names who paused it, e.g. "NoMoves" or a popup opener's name.
    /// </summary>
    public class GamePauseEvent : EventArgs
    {
        public readonly string reason;

        public GamePauseEvent(string reason)
        {
            this.reason = reason;
        }
    }
}
