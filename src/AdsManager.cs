using UnityEngine;
using UnityEngine.Advertisements;

using GoogleMobileAds.Api;
using Heyzap;

/// <summary>
/// Loads interstitials from the three ad networks and shows them; other scripts reach it through
/// Instance.
/// </summary>
public class AdsManager : MonoBehaviour {

	public string unityAdsGameId;
	public string admobInterstitialId;
	public string heyzapPublisherId;

	private InterstitialAd admobInterstitial;

	private static AdsManager instance;
	public static AdsManager Instance{
		get{
			return instance;
		}
	}

	void Awake () {
		instance = this;
	}

	void Start () {
		Advertisement.Initialize (unityAdsGameId);
		admobInterstitial = new InterstitialAd (admobInterstitialId);
		admobInterstitial.LoadAd (new AdRequest.Builder ().Build ());
		HeyzapAds.Start (heyzapPublisherId, HeyzapAds.FLAG_NO_OPTIONS);
		HZInterstitialAd.Fetch ();
	}

	/// <summary>
	/// Shows the interstitial of the first network that has one ready: Unity Ads, then AdMob,
	/// then Heyzap.
	/// </summary>
	public void ShowUnityAdmobHeyzap(){
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else if (admobInterstitial.IsLoaded ()) {
			admobInterstitial.Show ();
		} else if (HZInterstitialAd.IsAvailable ()) {
			HZInterstitialAd.Show ();
		}
	}

	public void ShowHeyzappadd(){
		if (HZInterstitialAd.IsAvailable ()) {
			HZInterstitialAd.Show ();
		}
	}
}
