/*
 * At start, shows an Appodeal interstitial, but only if one has already finished loading.
 */
using UnityEngine;
using AppodealAds.Unity.Api;

public class AdsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

		ShowInterstitial();

	}
	
	public void ShowInterstitial(){
		
		if(Appodeal.isLoaded(Appodeal.INTERSTITIAL))
		{
			Appodeal.show(Appodeal.INTERSTITIAL);
		}
	}
}
