/*
 * Platform contract for one native express ad view. It is created from an ad unit ID, size and
 * screen position, then loaded, shown, hidden or destroyed, and raises load, failure, open, close
 * and leave-app events.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
  interface INativeExpressAdClient
  {
    event EventHandler<EventArgs> OnAdLoaded;

    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    event EventHandler<EventArgs> OnAdOpening;

    event EventHandler<EventArgs> OnAdClosed;

    event EventHandler<EventArgs> OnAdLeavingApplication;

    void CreateNativeExpressAdView(string adUnitId, AdSize adSize,
        AdPosition position);

    void LoadAd(AdRequest request);

    void ShowNativeExpressAdView();

    void HideNativeExpressAdView();

    void DestroyNativeExpressAdView();
  }
}
