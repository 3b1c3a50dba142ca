// Stand-in for the Android Native plugin's AdMob banner and its sizes: nothing is drawn; each step
// prints a line.
using System;
using UnityEngine;

public enum GADBannerSize
{
	SMART_BANNER,
	MEDIUM_RECTANGLE
}

public class GoogleMobileAdBanner
{
	public event Action<GoogleMobileAdBanner> OnLoadedAction = delegate { };
	public event Action<GoogleMobileAdBanner> OnFailedLoadingAction = delegate { };
	public bool ShowOnLoad = true;
	internal readonly int requestFrame;

	public GoogleMobileAdBanner(int id, GADBannerSize size, int requestFrame)
	{
		this.id = id;
		this.size = size;
		this.requestFrame = requestFrame;
	}

	public int id { get; }
	public GADBannerSize size { get; }

	/// <summary>
	/// In pixels: a smart banner spans the screen's width.
	/// </summary>
	public int width => size == GADBannerSize.SMART_BANNER ? Screen.width : 300;
	public int height => size == GADBannerSize.SMART_BANNER ? 50 : 250;

	public void Show() => Debug.Log("AdMob: banner " + id + " shown");
	public void Hide() => Debug.Log("AdMob: banner " + id + " hidden");
	public void SetBannerPosition(int x, int y) => Debug.Log("AdMob: banner " + id + " placed at " + x + ", " + y);

	internal void Loaded(bool success)
	{
		Debug.Log("AdMob: banner " + id + (success ? " loaded" : " failed to load"));
		if (!success)
		{
			OnFailedLoadingAction(this);
			return;
		}
		if (ShowOnLoad) Show();
		OnLoadedAction(this);
	}
}
