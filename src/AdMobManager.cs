/*
 * Drives a banner and an interstitial ad through AndroidAdMobController, keyed to scene changes
 * raised by SceneTransitionManager. The banner is hidden on entering GAME_PLAY and shown again on
 * leaving it. An interstitial is shown on entering MAIN_MENU once _time exceeds minTime. While an
 * interstitial is open the game is paused and muted; closing it restores both, requests the next
 * ad and restarts the timer. Once RemoveAds is called, both kinds stay off for this instance.
 */
using UnityEngine;

public class AdMobManager : Manager<AdMobManager>
{
    public bool isIntersitialLoaded;
    /// <summary>
    /// Seconds that must pass after the last interstitial closed, or since start, before the menu
    /// may show another; because _time stops at 100, a value of 100 or more keeps the check from
    /// ever passing.
    /// </summary>
    public float minTime = 60;
    private float _time;

    bool removeAds;

    [SerializeField]
    string MY_BANNERS_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

    [SerializeField]
    string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

    /// <summary>
    /// Needs a SceneTransitionManager in the scene. HideScene receives the index being left and
    /// ShowScene the index being entered.
    /// </summary>
    void OnEnable()
    {
        SceneTransitionManager.Instance.evtHideScene += HideScene;
        SceneTransitionManager.Instance.evtShowScene += ShowScene;
    }

    public void RemoveAds()
    {
        // The flag makes repeat calls do nothing; once it is set, SmartBottom, HideScene and
        // ShowInterstitial no longer create or show ads.
        if (!removeAds)
        {
            removeAds = true;
            if (bannerSmartBottom != null)
            {
                bannerSmartBottom.Hide();
                AndroidAdMobController.Instance.DestroyBanner(bannerSmartBottom.id);
            }
        }
    }

    GoogleMobileAdBanner bannerSmartBottom;

    void Start()
    {
        // Ad setup runs only when isC4Mod is false.
        if (!Unity.Lang.Utils.isC4Mod())
        {
            AndroidAdMobController.Instance.Init(MY_BANNERS_AD_UNIT_ID);
            AndroidAdMobController.Instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);

            AndroidAdMobController.instance.AddKeyword("game");

            AndroidAdMobController.Instance.OnInterstitialLoaded += OnInterstisialsLoaded;
            AndroidAdMobController.Instance.OnInterstitialOpened += OnInterstisialsOpen;
            AndroidAdMobController.Instance.OnInterstitialClosed += OnInterstisialsClosed;
            AndroidAdMobController.Instance.LoadInterstitialAd();
            SmartBottom();
        }

    }

    void SmartBottom()
    {
        if (!removeAds)
            bannerSmartBottom = AndroidAdMobController.Instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
    }

    void HideScene(int i)
    {
        if (i == SceneTransitionManager.GAME_PLAY && !removeAds && bannerSmartBottom != null)
        {
            bannerSmartBottom.Show();
        }
    }

    void ShowScene(int i)
    {
        if (i == SceneTransitionManager.GAME_PLAY && bannerSmartBottom != null)
        {
            bannerSmartBottom.Hide();
        }

        if (i == SceneTransitionManager.MAIN_MENU)
        {
            if (_time > minTime)
                ShowInterstitial();
        }
    }

    public void ShowInterstitial()
    {
        if (isIntersitialLoaded && !removeAds)
            AndroidAdMobController.Instance.ShowInterstitialAd();
    }

    void OnInterstisialsLoaded()
    {
        isIntersitialLoaded = true;
    }

    void OnInterstisialsOpen()
    {
        GameManager.Instance.isPaused = true;
        AudioController.SetGlobalVolume(0);
    }

    void OnInterstisialsClosed()
    {
        GameManager.Instance.isPaused = false;
        AudioController.SetGlobalVolume(GameManager.Instance.isSoundMuted ? 0 : 1);

        isIntersitialLoaded = false;
        AndroidAdMobController.Instance.LoadInterstitialAd();
        _time = 0;
    }

    void Update()
    {
        _time += Time.deltaTime;
        // _time is capped at 100, so with minTime 60 the menu check passes once 60 s have passed.
        if (_time > 100)
            _time = 100;
    }
}
