using UnityEngine;

public class GameManager : Singleton<GameManager>
{
	public int currentLevelIndex = 1;
	/// <summary>
	/// The store's details page; the bundle id completes it.
	/// </summary>
	public string GameUrl = "https://play.google.com/store/apps/details?id=";

	public string BundleId
	{
		get { return Application.bundleIdentifier; }
	}
}
