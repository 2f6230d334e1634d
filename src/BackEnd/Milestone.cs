using System;


namespace IxroMex.BackEnd
{
    /// <summary>
    /// A step of the playing progress: its mission and the rewards for reaching it.
    /// </summary>
    [Serializable]
    public class Milestone
    {
        public MissionData mission;
        public Reward[] rewards;
    }
}
