using System;

namespace IxroMex.Graphics
{
    /// <summary>
    /// The match has ended: complete is true for a win and false for a loss.
    /// </summary>
    public class GameOverEvent : EventArgs
    {
        public readonly bool complete;

        public GameOverEvent(bool complete)
        {
            this.complete = complete;
        }
    }
}
