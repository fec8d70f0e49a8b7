// Stand-in for the Chartboost ad SDK: there is no ad network here, so asking for an interstitial
// only logs the location it was asked for.
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBLocation { Default, MainMenu }

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost: interstitial at " + location);
		}
	}
}
