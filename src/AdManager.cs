using UnityEngine;
using ChartboostSDK;

public class AdManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Shows an interstitial each time this component starts.
		Chartboost.showInterstitial(CBLocation.Default);
	
	}
	
	// Update is called once per frame
	void Update () {
		// On Android, Escape is the back key.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Chartboost.showInterstitial(CBLocation.MainMenu);
		}
	}

	public static void ShowAd()
	{
		Chartboost.showInterstitial(CBLocation.MainMenu);
	}
}
