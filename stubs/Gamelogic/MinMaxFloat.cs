// Stand-in for Gamelogic Extensions' MinMaxFloat: a float range.
using System;

namespace Gamelogic.Extensions
{
    [Serializable]
    public class MinMaxFloat
    {
        public float min;
        public float max;

        public MinMaxFloat()
        {
        }

        public MinMaxFloat(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
