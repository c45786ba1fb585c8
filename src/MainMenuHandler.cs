using UnityEngine;

public class MainMenuHandler : MonoBehaviour {
	// Use this for initialization
	void Awake () {
	}
	void Start () {
		// Sets the starting cash 500 only when no cash is stored yet.
		PlayerPrefs.SetInt("UserCash",PlayerPrefs.GetInt("UserCash",500));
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
