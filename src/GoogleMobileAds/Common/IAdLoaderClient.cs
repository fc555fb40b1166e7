/*
 * Platform ad-loader contract: LoadAd starts a request whose result arrives through the failure or
 * custom-template-loaded event.
 */
using System;

using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Common
{
  interface IAdLoaderClient
  {
    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;


    void LoadAd(AdRequest request);
  }
}
