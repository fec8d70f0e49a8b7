// Stand-in for the Google Mobile Ads SDK: there is no ad network here, so no ad ever loads and
// each load reports its failure to the listener.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class AdSize {}

	public class AdRequest {}
}

namespace GoogleMobileAds.Android
{
	internal class AndroidBannerClient : IGoogleMobileAdsBannerClient
	{
		private IAdListener listener;

		public AndroidBannerClient(IAdListener listener) { this.listener = listener; }

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) {}
		public void LoadAd(AdRequest request) { listener.FireAdFailedToLoad("No ad network here"); }
		public void ShowBannerView() {}
		public void HideBannerView() {}
		public void DestroyBannerView() {}
	}

	internal class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient
	{
		private IAdListener listener;

		public AndroidInterstitialClient(IAdListener listener) { this.listener = listener; }

		public void CreateInterstitialAd(string adUnitId) {}
		public void LoadAd(AdRequest request) { listener.FireAdFailedToLoad("No ad network here"); }
		public bool IsLoaded() { return false; }
		public void ShowInterstitial() {}
		public void DestroyInterstitial() {}
	}
}
