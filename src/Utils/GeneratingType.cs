namespace IxroMex.Utils
{
    /// <summary>
    /// How a generator draws: uniformly, by weights, in a fixed sequence, or uniformly from a sample
    /// drawn once.
    /// </summary>
    public enum GeneratingType
    {
        UniformRandom,
        WeightedRandom,
        Fixed,
        UniformSample
    }
}
