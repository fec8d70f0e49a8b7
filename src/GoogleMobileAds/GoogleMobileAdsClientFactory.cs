/*
 * Builds ad clients for Android: each static method wraps the given listener in a new Android
 * banner or interstitial client and returns it through its common interface.
 */
using GoogleMobileAds.Android;
using GoogleMobileAds.Common;

namespace GoogleMobileAds {
    internal class GoogleMobileAdsClientFactory {

        public GoogleMobileAdsClientFactory() {}

        internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(
                IAdListener listener) {
            return new AndroidBannerClient(listener);
        }

        internal static IGoogleMobileAdsInterstitialClient GetGoogleMobileAdsInterstitialClient(
                IAdListener listener) {
            return new AndroidInterstitialClient(listener);
        }

    } // class GoogleMobileAdsClientFactory

} // namespace GoogleMobileAds
