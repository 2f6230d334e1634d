using System;

namespace IxroMex.Graphics
{
    /// <summary>
    /// The match goes on after a pause. revived is set when a shuffle brought back moves;
    /// resumeWithLastChoice is cleared when the last choice should not be replayed.
    /// </summary>
    public class GameResumeEvent : EventArgs
    {
        public readonly bool revived;
        public readonly bool resumeWithLastChoice;

        public GameResumeEvent(bool revived = false, bool resumeWithLastChoice = true)
        {
            this.revived = revived;
            this.resumeWithLastChoice = resumeWithLastChoice;
        }
    }
}
