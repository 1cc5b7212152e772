/*
 * Wraps Unity Ads, AdMob, Chartboost, AdColony, Leadbolt and StartApp behind one lazily created
 * shared instance. For each network, one method sets it up or preloads an ad and another shows it.
 * The show methods that return IEnumerator have to be run with a MonoBehaviour's StartCoroutine.
 * They check once per frame until the network reports an ad ready, with no limit on the wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using AppTrackerUnitySDK;
using StartApp;
using ChartboostSDK;
public class adstest
{
    static adstest _instance;


    #region AdsSettings

    public string AdmobBannerId = string.Empty;
    public string AdmobIntertestialID = string.Empty;
    public string UntiyAdId = "YOUR_UNITY_ADS_GAME_ID";
    public static string AppID = "YOUR_ADCOLONY_APP_ID";
    public static string Appversion = string.Empty;
    public static string ZoneID = "YOUR_ADCOLONY_ZONE_ID";
    public static string leatboltApiKey = "YOUR_LEADBOLT_API_KEY";


    #endregion
    /// <summary>
    /// Built with new on first access; as a plain class kept in a static field, it lives for the
    /// rest of the app.
    /// </summary>
    public static adstest Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new adstest();
                return _instance;
            }
            return _instance;

        }
    }
    /// <summary>
    /// testmode defaults to false; displayunityads waits on IsReady, which depends on this setup
    /// having run.
    /// </summary>
    public void InitializeUnityAds(bool testmode = false)
    {
        Advertisement.Initialize(UntiyAdId, testmode);
    }
    public void Load_Admob_Banner()
    {
        AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.Bottom);
    }
    public void Show_Admob_Bnanner()
    {
        AdmobAd.Instance().ShowBannerAd();
    }
    public void InitChatboost()
    {
        // Caching ahead of time lets ShowChatboost display at the default location without a load
        // delay.
        CBExternal.cacheInterstitial(ChartboostSDK.CBLocation.Default);
    }
    public void ShowChatboost()
    {
        CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
    }
    public void Load_Admob_InterstitialAd()
    {
        AdmobAd.Instance().LoadInterstitialAd(false);
    }
    public void Show_Admob_InterstitialAd()
    {
        AdmobAd.Instance().ShowInterstitialAd();
    }

    public IEnumerator displayunityads()
    {
        while (!Advertisement.IsReady())
        {
            yield return null;

        }

        Advertisement.Show();

        yield return null;
    }
    public void InitializeAdsColony()
    {
        // Appversion stays empty unless set before this call, and only the one ZoneID is
        // registered, the same zone DisplayColonyAds checks.
        AdColony.Configure(Appversion, AppID, new string[] { ZoneID });

    }
    public IEnumerator DisplayColonyAds()
    {
        while (!AdColony.IsVideoAvailable(ZoneID))
        {
            yield return null;
        }
        AdColony.ShowVideoAd(ZoneID);
    }

    public IEnumerator ShowLeadboltIntertestial()
    {
        while (!AppTrackerAndroid.isAdReady("inapp"))
        {
            yield return null;
        }

        // Once the "inapp" placement is ready this displays it; CacheLeatbolt preloads that same
        // placement.
        AppTrackerAndroid.loadModule("inapp");
    }
    public void InitLeatbolt()
    {
        AppTrackerAndroid.startSession(leatboltApiKey);
       
    }
    public void CacheLeatbolt()
    {
        AppTrackerAndroid.loadModuleToCache("inapp");
    }
    public void Init_StartApp()
    {
        StartApp.StartAppWrapper.init();
        StartApp.StartAppWrapper.loadAd();
    }
    public void Show_startApp()
    {
        StartApp.StartAppWrapper.showAd();
        // Loads the next ad right after showing, so a later Show_startApp has one waiting.
        StartApp.StartAppWrapper.loadAd();
    }
}
