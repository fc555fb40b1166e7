// Stand-in for Google Mobile Ads: the types that the game's GoogleMobileAds files name, and an
// interstitial that loads at once and prints when it is shown.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest {
		public class Builder {
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class AdSize { }
	public class AdFailedToLoadEventArgs : EventArgs { }
	public class CustomNativeEventArgs : EventArgs { }

	public class InterstitialAd {
		bool loaded;

		public InterstitialAd (string adUnitId) { }
		public void LoadAd (AdRequest request) { loaded = true; }
		public bool IsLoaded () => loaded;

		public void Show () {
			Console.WriteLine ("interstitial ad shown");
			loaded = false;
		}
	}
}
