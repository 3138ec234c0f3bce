using UnityEngine;
using UnityEngine.Advertisements;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour
{
    public BannerView bannerView;
    public InterstitialAd interstitial;
    public static Ads Instance;

    void Awake()
    {

        DontDestroyOnLoad(transform.gameObject);
        Instance = this;

      

        // Both ads are requested at startup so they are ready later. The banner is hidden until
        // ShowBaner is called.
        RequestBanner();
        RequestInterstitial();
        HideBaner();

        GooglePlayGames.PlayGamesPlatform.Activate();
    }

    public void RequestBanner()
    {

		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        // This is a custom size in density-independent pixels, anchored to the bottom of the
        // screen.
        AdSize ad = new AdSize(250, 40);
        bannerView = new BannerView(adUnitId, ad, AdPosition.Bottom);


        bannerView.OnAdLoaded += this.HandleAdLoaded;
        bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        bannerView.OnAdOpening += this.HandleAdOpened;
        bannerView.OnAdClosed += this.HandleAdClosed;
        bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

        bannerView.LoadAd(createAdRequest());
    }

    public void RequestInterstitial()
    {
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        // The interstitial it replaces is destroyed first.
        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitId);


        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        interstitial.LoadAd(createAdRequest());
    }


    // Returns an ad request with custom ad targeting.
    public AdRequest createAdRequest()
    {

        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("YOUR_TEST_DEVICE_ID")
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
      
    }

    /// <summary>
    /// If the interstitial is loaded it is shown at once. Otherwise it is requested again and
    /// retried after 3 seconds; the retry cancels the destroy set for 4 seconds.
    /// </summary>
    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            // The banner is destroyed, not just hidden, before the interstitial is shown.
            // ShowBaner after this needs a new RequestBanner.
            DestroyBanner();
            interstitial.Show();

        }
        else
        {
            
            RequestInterstitial();
            // The delays are multiplied by timeScale, so at timeScale 0.5 the retry happens after
            // 1.5 seconds, and at 0 it runs right away.
            Invoke("ShowInt", 3f * Time.timeScale);
            Invoke("DestroyInterstitial", 4.0f * Time.timeScale);
            print("Interstitial is not ready yet.");
        }
    }

    private void ShowInt()
    {
        // An ad shown here stays on screen, and one still loading is kept for the next call.
        CancelInvoke("DestroyInterstitial");
        DestroyBanner();
        if (interstitial.IsLoaded())
        {
            interstitial.Show();

        }
        else
        {
            // When the AdMob interstitial is still not loaded, a ready Unity Ads video is shown
            // instead. If neither is ready, nothing is shown.
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }


    }
    public void DestroyInterstitial()
    {
        interstitial.Destroy();
        
    }

    public void ShowBaner()
    {
        bannerView.Show();
       
    }

    public void HideBaner()
    {
        bannerView.Hide();       
    }

    public void DestroyBanner()
    {
        bannerView.Hide();
        bannerView.Destroy();
    }



    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }
	#endregion

}
