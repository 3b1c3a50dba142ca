// Stand-in for the Google Analytics plugin: nothing is sent; each screen name is printed instead.
using UnityEngine;

public class GoogleAnalytics
{
	public static readonly GoogleAnalytics Instance = new GoogleAnalytics();

	public void LogScreen(string title)
	{
		Debug.Log("Analytics: screen \"" + title + "\"");
	}
}
