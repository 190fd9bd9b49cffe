/*
 * Manages one interstitial ad for the scene. CreateInterstitialAd builds and requests it,
 * ShowInterstitialAd displays it on alternate calls, and OnDestroy releases it.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class SS_Ads : MonoBehaviour {


    public static SS_Ads Instance;


    private InterstitialAd interstitial;

    private bool showAds = true;

	void Awake () {
        Instance = this;
	}
	
	void Start () 
	{

	}


    void Update()
    {

    }

    void OnDestroy()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
    }


    public void CreateInterstitialAd ()
	{
		// Destroys the previous ad before replacing it, so repeated calls hold only one.
		if (interstitial != null) interstitial.Destroy();
		interstitial=new InterstitialAd ("INTERSTITIAL_AD_UNIT_ID");

		AdRequest request = new AdRequest.Builder ()
			.AddTestDevice ("SIMULATOR")
			.AddTestDevice("TEST_DEVICE_ID_1")
				.AddTestDevice("TEST_DEVICE_ID_2")
				.Build ();
		interstitial.LoadAd (request);
	}
	
	public void ShowInterstitialAd()
    {
		// Needs CreateInterstitialAd to have run first.
		if (interstitial.IsLoaded() && showAds)
        {
			interstitial.Show();
		}

        // Flips on every call, loaded or not, so at most every second call shows.
        showAds = !showAds;
	}

}
