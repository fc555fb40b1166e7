using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Google Mobile Ads interstitial: shown when loaded, then the next one is loaded. Kept across
/// scenes like SoundManager.
/// </summary>
public class AllInOne : MonoBehaviour
{

	public static AllInOne _instanse = null;

	string interstitialId = "ca-app-pub-0000000000000000/0000000000";
	InterstitialAd interstitial;

	void Awake () {
		if (_instanse == null) {
			_instanse = this;
		} else if (_instanse != this) {
			Destroy (gameObject);
		}

		DontDestroyOnLoad (gameObject);
	}

	void Start () {
		RequestInterstitial ();
	}

	void RequestInterstitial () {
		interstitial = new InterstitialAd (interstitialId);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void ShowInterstitial () {
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			RequestInterstitial ();
		}
	}
}
