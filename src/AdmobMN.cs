/*
 * Keeps one interstitial ad ready at all times and shows a bottom banner during idle mode. Start
 * loads the first interstitial, and closing an ad loads a fresh one and hands the reward to the
 * boss or reward manager. The shared _bossChk flag decides which manager is told when an ad closes
 * or fails. The banner is created hidden by InitialAdmobBottom and is then toggled together with
 * the idle gold bonus.
 */
using UnityEngine;
using System;

using GoogleMobileAds.Api;
public class AdmobMN : MonoBehaviour {
    public BannerView bannerView;
    public InterstitialAd interstial;
    public string _admobID;
    public string _admobIDIphone;
    public string _admobAndBanner;
    public string _admobAndBannerIos;
    /// <summary>
    /// Only ShowInterstitialAdBoss sets this, and the closed and failed handlers clear it. While it
    /// is true, those handlers grant or refuse the boss skill instead of the normal reward.
    /// </summary>
    public bool _bossChk;
    public BannerView bannerView2;
    
    public GameObject _idleModeMSG;
    /// <summary>
    /// Registering in Awake makes this instance reachable through GameData before any Start runs.
    /// </summary>
    void Awake()
    {
        GameData.Instance._admobMN = this;
    }
    void Start()
    {
        ReadyForAD();
    }

    /// <summary>
    /// A new interstitial object is built on every call, using the iPhone unit ID or the other one.
    /// It is called at Start and again after each close, so every showing uses a freshly loaded ad.
    /// </summary>
    public void ReadyForAD()
    {
        // The closed ad is released before the next one is built.
        if (interstial != null) interstial.Destroy();
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            interstial = new InterstitialAd(_admobIDIphone);

        }
        else
        {
            interstial = new InterstitialAd(_admobID);

        }
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstial.LoadAd(request);
        RequestInterstitialAd();
    }


    public void TestDevice()
    {
        AdRequest request = new AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice("0123456789ABCDEF0123456789ABCDEF").Build();
    }
    public void ShowInterstitialAd()
    {
        interstial.Show();
    }
    /// <summary>
    /// The flag must be set before Show so that HandleAdClosed routes the result to the boss
    /// manager.
    /// </summary>
    public void ShowInterstitialAdBoss()
    {
        _bossChk = true;
        interstial.Show();
    }


    private void RequestInterstitialAd()
    {
        // Called when an ad request has successfully loaded.
        interstial.AdLoaded += new EventHandler<EventArgs>(HandleAdLoaded);
        // Called when an ad request failed to load.
        interstial.AdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(HandleAdFailedToLoad);
        // Called when an ad is clicked.
        interstial.AdOpened += new EventHandler<EventArgs>(HandleAdOpened);
        // Called when the ad is closed.
        interstial.AdClosing += new EventHandler<EventArgs>(HandleAdClosing);
        interstial.AdClosed += new EventHandler<EventArgs>(HandleAdClosed);
        // Called when the ad click caused the user to leave the application.
        interstial.AdLeftApplication += new EventHandler<EventArgs>(HandleAdLeftApplication);


    }

    #region EventHendler
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        Debug.Log(" Admob: HandleAdLoaded event received.");
    }
    public void HandleAdOpened(object sender, EventArgs args)
    {
        Debug.Log(" Admob : AD Clicked.");
    }
    public void HandleAdClosing(object sender, EventArgs args)
    {
        Debug.Log(" Admob : returning.");

    }
    /// <summary>
    /// Reloading first keeps an ad ready for the next request, and timeScale is forced back to 1
    /// whether or not anything paused it.
    /// </summary>
    public void HandleAdClosed(object sender, EventArgs args)
    {
        Debug.Log(" Admob : returned");
        ReadyForAD();
        Time.timeScale = 1;
        if (_bossChk)
        {
            _bossChk = false;
            GameData.Instance._bossAttackMN.SuccessAdForBossSkill();
        }
        else
        {
            GameData.Instance._rewardMN.GetRealAd();
        }
    }
    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        Debug.Log(" Admob : user leave");

    }
    /// <summary>
    /// The reload started in HandleAdClosed also reports here, so a failed reload shows the generic
    /// message with _bossChk already false.
    /// </summary>
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log(" Admob : Interstitial Failed to load: " + args.Message);
        Time.timeScale = 1;

        if (_bossChk)
        {

            _bossChk = false;
            GameData.Instance._bossAttackMN.FailAdForBossSkill();

            GameData.Instance._rewardMN._rewardMsgObj.SetActive(true);
            GameData.Instance._rewardMN._rewardMsnStr.text = string.Format(Localization.Get("BOSS_ATTACK_FAIL1"));
        }
        else
        {
            GameData.Instance._rewardMN._rewardMsgObj.SetActive(true);
            GameData.Instance._rewardMN._rewardMsnStr.text = string.Format(Localization.Get("GAMEMSG_TXT61"));
        }
    }
    #endregion




    
    #region Bottom Banner

    /// <summary>
    /// This must run before ShowBottomBanner or CloseBottomBanner, because both use bannerView2.
    /// The banner loads at once but stays hidden until idle mode.
    /// </summary>
    public void InitialAdmobBottom()
    {
        string _adunId = string.Empty;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _adunId = _admobAndBannerIos;

        }
        else
        {
            _adunId = _admobAndBanner;
        }

        bannerView2 = new BannerView(_adunId, AdSize.Banner, AdPosition.Bottom);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView2.LoadAd(request);
        bannerView2.Hide();
    }
    public void ShowBottomBanner()
    {
        _idleModeMSG.SetActive(true);
        // The bonus goes from 1.2 here back to 1 in CloseBottomBanner, and it is applied on every
        // platform.
        GameData.Instance._idleGoldBonus = 1.2f;
        Debug.Log("bottom AD Start");
        // The banner is shown only on iPhone or Android, while the message and bonus change
        // everywhere.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            bannerView2.Show();
        }

    }
    public void CloseBottomBanner()
    {
        _idleModeMSG.SetActive(false);
        GameData.Instance._idleGoldBonus = 1f;

        Debug.Log("bottom AD End");
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            bannerView2.Hide();
        }
    }
    #endregion
}
