using System;

namespace IxroMex.Graphics
{
    /// <summary>
    /// The play scene is ready: the level is set up and the match can begin.
    /// </summary>
    public class GameReadyEvent : EventArgs
    {
    }
}
