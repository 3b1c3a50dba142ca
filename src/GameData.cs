/// <summary>
/// The menu's choices, read in the race.
/// </summary>
public static class GameData
{
	/// <summary>
	/// The player's bike, 0 to 2.
	/// </summary>
	public static int PlayerCarIndex;
	/// <summary>
	/// 0 is tilt, 1 is touch.
	/// </summary>
	public static int Control;
}
