/*
 * Drives AdMob banner and interstitial ads through the AndroidAdMobController singleton. Start
 * initialises the controller with the banner ID, sets the interstitial unit, creates a hidden
 * top-centre smart banner, preloads an interstitial and subscribes to the load and close events.
 * The load callbacks set the ready flags, and the public Show methods check those flags first.
 * Each LoadBanner overload swaps in a new banner under the same callbacks, and a closed
 * interstitial triggers loading of the next one.
 */
using UnityEngine;


public class AdMob_Manager : Singleton<AdMob_Manager> {

    public string bannerID;
    public string interstitialID;

    private GoogleMobileAdBanner _banner;

    private bool _isInterstitialAdReady;
    private bool _isBannerReady;
    private bool _isShowingBanner;

    private int m_Rect_x;
    private int m_Rect_y;


    void Start() {
        SA_Singleton<AndroidAdMobController>.instance.Init(bannerID);
        SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(interstitialID);

        _banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
        // The banner stays hidden when it loads; it is shown only when ShowBanner runs after
        // BannerLoaded has marked it ready.
        _banner.ShowOnLoad = false;

        SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();

        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialLoaded += OnInterstitialLoaded;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialOpened += OnInterstitialOpened;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialClosed += OnInterstitialClosed;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialFailedLoading += OnInterstitialFailedLoading;

        _banner.OnLoadedAction += BannerLoaded;
        _banner.OnFailedLoadingAction += FailedToLoadBanner;
    }

    /// <summary>
    /// Replaces the tracked banner with a new one at a pixel position and re-subscribes both
    /// callbacks on it; the ready and showing flags are not changed here.
    /// </summary>
    public void LoadBanner(int width, int height, GADBannerSize bannerSize, bool showOnLoad) {
        _banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(width, height, bannerSize);
        _banner.ShowOnLoad = showOnLoad;

        _banner.OnLoadedAction += BannerLoaded;
        _banner.OnFailedLoadingAction += FailedToLoadBanner;
    }

    public void LoadBanner(TextAnchor anchor, GADBannerSize bannerSize, bool showOnLoad) {
        _banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(anchor, bannerSize);
        _banner.ShowOnLoad = showOnLoad;

        _banner.OnLoadedAction += BannerLoaded;
        _banner.OnFailedLoadingAction += FailedToLoadBanner;
    }

    /// <summary>
    /// A medium rectangle is created here; BannerLoaded recognises that size and moves it to its
    /// computed position.
    /// </summary>
    public void LoadLargeBanner() {
        _banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.MiddleLeft, GADBannerSize.MEDIUM_RECTANGLE);
        _banner.ShowOnLoad = false;

        _banner.OnLoadedAction += BannerLoaded;
        _banner.OnFailedLoadingAction += FailedToLoadBanner;
    }

    /// <summary>
    /// With preclose set, the banner is re-shown only if it was already marked as showing, and no
    /// flag changes. Otherwise it shows only once loaded and records that it is showing.
    /// </summary>
    public void ShowBanner(bool preclose) {
        if (preclose) {
            if (_isShowingBanner) {
                _banner.Show();
            }
            return;
        }

        if (_isBannerReady) {
            _banner.Show();
            _isShowingBanner = true;
        }
    }

    /// <summary>
    /// Needs a current banner, since its id is read. Clearing the flags means ShowBanner does
    /// nothing until another LoadBanner call has finished loading.
    /// </summary>
    public void DestroyBanner() {
        SA_Singleton<AndroidAdMobController>.instance.DestroyBanner(_banner.id);
        _banner = null;
        _isBannerReady = false;
        _isShowingBanner = false;
    }

    /// <summary>
    /// The showing flag is left set, so a later ShowBanner(true) can bring the banner back.
    /// </summary>
    public void HideBanner() {
        if (_banner != null) {
            _banner.Hide();
        }
    }

    public void ShowInterstitial() {
        if (_isInterstitialAdReady) {
            SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
        }
    }

    /// <summary>
    /// A medium rectangle is centred vertically and centred within the left 60% of the screen
    /// width. For example, a 1920x1080 screen with a 600x500 banner gives y = floor(540 - 250) =
    /// 290 and x = floor(576 - 300) = 276.
    /// </summary>
    void BannerLoaded(GoogleMobileAdBanner banner) {
        if (banner.size == GADBannerSize.MEDIUM_RECTANGLE) {
            m_Rect_y = Mathf.FloorToInt(Screen.height * 0.5f - banner.height * 0.5f);
            m_Rect_x = Mathf.FloorToInt(Screen.width * 0.6f * 0.5f - banner.width * 0.5f);

            // Clamping a value between 0 and itself only lifts negative results to 0, for banners
            // larger than the space; it sets no upper bound.
            m_Rect_y = Mathf.Clamp(m_Rect_y, 0, m_Rect_y);
            m_Rect_x = Mathf.Clamp(m_Rect_x, 0, m_Rect_x);

            banner.SetBannerPosition(m_Rect_x, m_Rect_y);
        }

        _isBannerReady = true;
        // The handler removes itself from the tracked banner, so it fires once per banner.
        _banner.OnLoadedAction -= BannerLoaded;
    }

    /// <summary>
    /// Loads the next interstitial right away so a later ShowInterstitial call has an ad ready.
    /// </summary>
    void OnInterstitialClosed() {
        _isInterstitialAdReady = false;
        SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
    }

    void OnInterstitialOpened() {
    }

    void OnInterstitialFailedLoading() {
    }

    void OnInterstitialLoaded() {
        _isInterstitialAdReady = true;
    }

    /// <summary>
    /// The ready flag stays false after a failure, so ShowBanner ignores this banner.
    /// </summary>
    void FailedToLoadBanner(GoogleMobileAdBanner banner) {
        _banner.OnFailedLoadingAction -= FailedToLoadBanner;
    }
}
