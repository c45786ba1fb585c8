using UnityEngine;

public class MainMenuHandler : MonoBehaviour {
	int t;
	// Use this for initialization
	void Awake () {
	}
	void Start () {
		// Sets cash to 500 every time this menu starts, overwriting earnings and purchases.
		PlayerPrefs.SetInt("UserCash",500);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void playButtonClicked(){

		// Starts the scene load before the interstitial is requested.
		Application.LoadLevel("bus Selection");
		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();

		print("levelLoaded");
	}
}
