// Stand-ins for the ad services the game calls: Unity Ads, Chartboost, Heyzap, AdMob and the
// Facebook Audience Network interstitial (InterstitialAdTest). No network: each keeps its
// loaded or ready state and prints what it shows.
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static bool initialized;

        /// <summary>
        /// Any game id makes the stub ready at once, while the real Unity Ads SDK initializes
        /// asynchronously and IsReady turns true only after an ad has loaded.
        /// </summary>
        public static void Initialize(string gameId) { initialized = true; }
        public static bool IsReady() { return initialized; }
        public static bool IsReady(string placementId) { return initialized; }
        public static void Show() { Show("video", null); }

        // Ready only after Initialize; calls back Finished when it showed, Failed when not.
        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (initialized) Debug.Log("Unity Ads shows " + placementId);
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
        readonly string name;

        CBLocation(string name) { this.name = name; }

        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location) { Debug.Log("Chartboost interstitial at " + location); }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        internal static bool started;

        public static void Start(string publisherId, int options) { started = true; }
    }

    // Available after a fetch once Heyzap has started; used up by Show.
    public static class HZInterstitialAd
    {
        internal static bool available;

        public static void fetch() { available = HeyzapAds.started; }
        public static bool IsAvailable() { return available; }

        public static void Show()
        {
            if (available) Debug.Log("Heyzap interstitial shown");
            available = false;
        }
    }
}

namespace admob
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public static class AdPosition
    {
        public const int TOP_CENTER = 1;
    }

    public class Admob
    {
        internal static Admob instance;
        bool initialized, interstitialReady;
        string banner;

        public static Admob Instance() { return instance ?? (instance = new Admob()); }

        /// <summary>
        /// Both ids are ignored here, while the real AdMob plugin uses them to request its banner
        /// and interstitial ads.
        /// </summary>
        public void initAdmob(string bannerId, string interstitialId) { initialized = true; }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            if (!initialized) return;
            banner = instanceName;
            Debug.Log("AdMob banner " + instanceName + " shown");
        }

        public void removeBanner(string instanceName)
        {
            if (banner != instanceName) return;
            banner = null;
            Debug.Log("AdMob banner " + instanceName + " removed");
        }

        public void loadInterstitial() { interstitialReady = initialized; }
        public bool isInterstitialReady() { return interstitialReady; }

        public void showInterstitial()
        {
            if (interstitialReady) Debug.Log("AdMob interstitial shown");
            interstitialReady = false;
        }
    }
}

// The Audience Network interstitial that GameManager finds in the scene: shows only what was loaded.
public class InterstitialAdTest : MonoBehaviour
{
    bool loaded;

    public void LoadInterstitial() { loaded = true; }

    public void ShowInterstitial()
    {
        if (loaded) Debug.Log("Audience Network interstitial shown");
        loaded = false;
    }
}
