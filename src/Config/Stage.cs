namespace IxroMex.Config
{
	/// <summary>
	/// Where a mission is played. The names key the stage's settings, icons and strings.
	/// </summary>
	public enum Stage
	{
		Park,
		Beach,
		Forest
	}
}
