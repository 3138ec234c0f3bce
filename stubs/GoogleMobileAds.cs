// Stand-in for the mobile ads SDK (GoogleMobileAds.Api) and the video ads SDK
// (UnityEngine.Advertisements). No ad service: every request is filled with a blank test ad and
// raises OnAdLoaded; Show prints a line and raises OnAdOpening; an interstitial is spent once shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }
    public enum Gender { Unknown, Male, Female }

    public class AdSize
    {
        public readonly int width, height;
        public AdSize(int width, int height) { this.width = width; this.height = height; }
    }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            /// <summary>
            /// Each builder method here drops its argument, so the built request carries nothing;
            /// the SDK's builder records test devices, keywords, gender, birthday, child-directed
            /// tagging and extras into the request.
            /// </summary>
            public Builder AddTestDevice(string id) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return request; }
        }
    }

    /// <summary>What a banner and an interstitial share.</summary>
    public abstract class TestAd
    {
        protected readonly string adUnitId;
        protected bool loaded, destroyed;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected TestAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            if (destroyed) return;
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        protected void Open(string what)
        {
            Debug.Log(what + " ad shown (blank test ad, " + adUnitId + ")");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : TestAd
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId) { }

        public void Show() { if (loaded) Open("Banner"); }
        public void Hide() { if (loaded) Debug.Log("Banner ad hidden"); }
        public void Destroy() { if (!destroyed) Debug.Log("Banner ad destroyed"); destroyed = true; loaded = false; }
    }

    public class InterstitialAd : TestAd
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            Open("Interstitial");
        }

        public void Destroy() { if (!destroyed) Debug.Log("Interstitial ad destroyed"); destroyed = true; loaded = false; }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>
        /// Always true here; the SDK's Advertisement.IsReady reports whether a video ad is ready to
        /// show.
        /// </summary>
        public static bool IsReady() { return true; }
        public static void Show() { Debug.Log("Video ad shown (blank test video)"); }
    }
}
