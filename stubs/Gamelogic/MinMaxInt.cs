// Stand-in for Gamelogic Extensions' MinMaxInt: an int range.
using System;

namespace Gamelogic.Extensions
{
    [Serializable]
    public class MinMaxInt
    {
        public int min;
        public int max;

        public MinMaxInt()
        {
        }

        public MinMaxInt(int min, int max)
        {
            this.min = min;
            this.max = max;
        }
    }
}
