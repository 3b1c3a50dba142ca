// Stand-in for the Android Native plugin's AdMob controller: no ad network is reached. Loads finish
// on a later frame (failed when the unit id is empty), a shown interstitial closes on a later
// frame, and each step prints a line.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	public event Action OnInterstitialLoaded = delegate { };
	public event Action OnInterstitialOpened = delegate { };
	public event Action OnInterstitialClosed = delegate { };
	public event Action OnInterstitialFailedLoading = delegate { };

	private readonly List<GoogleMobileAdBanner> _loadingBanners = new List<GoogleMobileAdBanner>();
	private string _bannerUnitId;
	private string _interstitialUnitId;
	private int _lastBannerId;
	private int _interstitialRequestFrame = -1;
	private int _interstitialShownFrame = -1;
	private bool _interstitialReady;

	public void Init(string bannerUnitId)
	{
		_bannerUnitId = bannerUnitId;
	}

	public void SetInterstisialsUnitID(string unitId)
	{
		_interstitialUnitId = unitId;
	}

	/// <summary>
	/// This stub ignores the anchor, like x and y in the overload below, where the plugin places
	/// the banner by them. Both overloads only queue a banner that loads on a later frame.
	/// </summary>
	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		return CreateAdBanner(size);
	}

	public GoogleMobileAdBanner CreateAdBanner(int x, int y, GADBannerSize size)
	{
		return CreateAdBanner(size);
	}

	public void DestroyBanner(int id)
	{
		_loadingBanners.RemoveAll(banner => banner.id == id);
		Debug.Log("AdMob: banner " + id + " destroyed");
	}

	public void LoadInterstitialAd()
	{
		_interstitialRequestFrame = Time.frameCount;
	}

	public void ShowInterstitialAd()
	{
		if (!_interstitialReady) return;
		_interstitialReady = false;
		_interstitialShownFrame = Time.frameCount;
		Debug.Log("AdMob: interstitial shown");
		OnInterstitialOpened();
	}

	private GoogleMobileAdBanner CreateAdBanner(GADBannerSize size)
	{
		var banner = new GoogleMobileAdBanner(++_lastBannerId, size, Time.frameCount);
		_loadingBanners.Add(banner);
		return banner;
	}

	private void Update()
	{
		foreach (var banner in _loadingBanners.FindAll(banner => banner.requestFrame < Time.frameCount))
		{
			_loadingBanners.Remove(banner);
			banner.Loaded(!string.IsNullOrEmpty(_bannerUnitId));
		}
		if (_interstitialRequestFrame >= 0 && _interstitialRequestFrame < Time.frameCount)
		{
			_interstitialRequestFrame = -1;
			_interstitialReady = !string.IsNullOrEmpty(_interstitialUnitId);
			Debug.Log("AdMob: interstitial " + (_interstitialReady ? "loaded" : "failed to load"));
			if (_interstitialReady) OnInterstitialLoaded();
			else OnInterstitialFailedLoading();
		}
		if (_interstitialShownFrame >= 0 && _interstitialShownFrame < Time.frameCount)
		{
			_interstitialShownFrame = -1;
			Debug.Log("AdMob: interstitial closed");
			OnInterstitialClosed();
		}
	}
}
