using UnityEngine;

public static class GameTools
{
	/// <summary>
	/// One entry per level, indexed by the level index (1 to 20). Call through the element, since
	/// LevelForAnalytics is a struct and a copy keeps its old counts.
	/// </summary>
	public static LevelForAnalytics[] AnalyticsLevels;

	public static void Log(string message)
	{
		Debug.Log(message);
	}

	public static void DrawLine(Vector3 start, Vector3 end, Color color)
	{
		Debug.DrawLine(start, end, color);
	}

	public static void LoadAnalyticsLevels()
	{
		AnalyticsLevels = new LevelForAnalytics[21];
		for (var level = 1; level < AnalyticsLevels.Length; level++)
		{
			AnalyticsLevels[level] = new LevelForAnalytics(level);
			AnalyticsLevels[level].Load();
		}
	}
}
