// Stand-in for the ad plug-in's GoogleMobileAdsDemoScript: no ads, only what was asked for.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public void ShowInterstitial () {
		print ("Interstitial ad asked for");
	}
}
