// Stand-in for the online services: Social (no account service: never signed in, reports answer false),
// the Android bridge (no Android runtime), the ad SDK (an interstitial never loads) and the billing store
// (every purchase is refused). Nothing outside tests/ may set BillingStore.Answer.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        sealed class LocalUser : SocialPlatforms.ILocalUser
        {
            public bool authenticated { get { return false; } }
            public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
        }

        public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
        public static void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
        public static void ShowLeaderboardUI() { Console.WriteLine("leaderboard UI shown"); }
    }

    // Calls answer the default value; an AndroidJavaObject asked for is a blank one (so chained calls do not fail).
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T GetStatic<T>(string fieldName) { return Blank<T>(); }
        public T Call<T>(string methodName, params object[] args) { return Blank<T>(); }
        static T Blank<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        AdRequest() { }
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { }
        public bool IsLoaded() { return false; }
        public void Show() { }
        public void Destroy() { }
    }
}

namespace Billing
{
    public static class BillingStore
    {
        // Only code in tests/ may set this: when it answers true for a sku, that purchase succeeds.
        public static Func<string, bool> Answer;

        public static void Purchase(string sku, Action<string> onSucceeded, Action<string, string> onFailed)
        {
            if (Answer != null && Answer(sku)) onSucceeded?.Invoke(sku);
            else onFailed?.Invoke(sku, "refused: no billing service here");
        }
    }
}
