namespace IxroMex.Config
{
	/// <summary>
	/// Easy, Normal and Hard are the ordinary missions; Crazy comes every few missions and
	/// ClassicLimit is a challenge card's game.
	/// </summary>
	public enum MissionDifficulty
	{
		Easy,
		Normal,
		Hard,
		Crazy,
		ClassicLimit
	}
}
