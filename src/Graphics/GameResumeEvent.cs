using System;

namespace IxroMex.Graphics
{
    /// <summary>
    /// The match goes on after a pause. revived is set when a shuffle brought back moves;
    /// resumeWithLastChoice is not kept, as nothing replays a last choice.
    /// </summary>
    public class GameResumeEvent : EventArgs
    {
        public readonly bool revived;

        public GameResumeEvent(bool revived = false, bool resumeWithLastChoice = true)
        {
            this.revived = revived;
        }
    }
}
