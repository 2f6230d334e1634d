using System;

namespace IxroMex.Utils
{
    /// <summary>
    /// A value with a weight, set in the inspector.
    /// </summary>
    [Serializable]
    public struct WeightedInt
    {
        public int value;
        public float weight;
    }
}
