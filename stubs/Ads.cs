// Stand-ins for the ad SDKs (Unity Ads, AdMob, Chartboost, AdColony, Leadbolt, StartApp): ad
// services are not rebuilt. Each call says what it did and keeps what is loaded, cached or
// configured; a show with nothing ready shows nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;
        public static void Initialize(string gameId, bool testMode) { initialized = true; Console.WriteLine($"Unity Ads: initialised {gameId}, test mode {testMode}"); }
        /// <summary>
        /// IsReady is true as soon as Initialize has been called here; Unity Ads reports ready only
        /// after an ad has been fetched, some time after initialising.
        /// </summary>
        public static bool IsReady() => initialized;
        public static void Show() => Console.WriteLine(initialized ? "Unity Ads: shows an ad" : "Unity Ads: nothing ready");
    }
}

public class AdmobAd
{
    public enum BannerAdType { SmartBanner }
    public enum AdLayout { Bottom }
    static AdmobAd instance = new AdmobAd();
    bool banner, interstitial;
    public static AdmobAd Instance() => instance;
    public void LoadBannerAd(BannerAdType type, AdLayout layout) { banner = true; Console.WriteLine($"AdMob: banner {type} loaded at {layout}"); }
    public void ShowBannerAd() => Console.WriteLine(banner ? "AdMob: shows the banner" : "AdMob: no banner loaded");
    public void LoadInterstitialAd(bool show) { interstitial = true; Console.WriteLine("AdMob: interstitial loaded"); }
    public void ShowInterstitialAd()
    {
        Console.WriteLine(interstitial ? "AdMob: shows the interstitial" : "AdMob: no interstitial loaded");
        interstitial = false;
    }
}

namespace ChartboostSDK
{
    public enum CBLocation { Default }
    public static class CBExternal
    {
        static HashSet<CBLocation> cached = new HashSet<CBLocation>();
        public static void cacheInterstitial(CBLocation location) { cached.Add(location); Console.WriteLine($"Chartboost: interstitial cached at {location}"); }
        public static void showInterstitial(CBLocation location) =>
            Console.WriteLine(cached.Remove(location) ? $"Chartboost: shows the interstitial at {location}" : "Chartboost: nothing cached");
    }
}

public static class AdColony
{
    static HashSet<string> zones = new HashSet<string>();
    public static void Configure(string appVersion, string appId, string[] zoneIds) { zones.UnionWith(zoneIds); Console.WriteLine($"AdColony: configured {appId} with {zoneIds.Length} zone(s)"); }
    /// <summary>
    /// A zone counts as available once configured here; AdColony reports a video available only
    /// after one has loaded for that zone.
    /// </summary>
    public static bool IsVideoAvailable(string zoneId) => zones.Contains(zoneId);
    public static void ShowVideoAd(string zoneId) => Console.WriteLine(zones.Contains(zoneId) ? $"AdColony: shows a video in {zoneId}" : "AdColony: no video");
}

namespace AppTrackerUnitySDK
{
    public static class AppTrackerAndroid
    {
        static bool session;
        static HashSet<string> cached = new HashSet<string>();
        public static void startSession(string apiKey) { session = true; Console.WriteLine("Leadbolt: session started"); }
        public static void loadModuleToCache(string placement) { if (session) cached.Add(placement); Console.WriteLine($"Leadbolt: {placement} {(session ? "cached" : "not cached, no session")}"); }
        public static bool isAdReady(string placement) => cached.Contains(placement);
        public static void loadModule(string placement) => Console.WriteLine(cached.Remove(placement) ? $"Leadbolt: shows {placement}" : "Leadbolt: nothing cached");
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        static bool initialized, loaded;
        public static void init() { initialized = true; Console.WriteLine("StartApp: initialised"); }
        public static void loadAd() { loaded = initialized; Console.WriteLine(loaded ? "StartApp: ad loaded" : "StartApp: not initialised"); }
        public static void showAd()
        {
            Console.WriteLine(loaded ? "StartApp: shows an ad" : "StartApp: nothing loaded");
            loaded = false;
        }
    }
}
