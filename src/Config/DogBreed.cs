namespace IxroMex.Config
{
	/// <summary>
	/// DogData.BreedFromString parses breed texts into these names through NormalizeId, ignoring case.
	/// </summary>
	public enum DogBreed
	{
		GoldenRetriever,
		Beagle,
		Poodle,
		Corgi
	}
}
