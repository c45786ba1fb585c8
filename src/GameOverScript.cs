/*
 * Backs the level-fail dialog. Start freezes time, shows an interstitial and zeroes the first ten
 * levelFailPrice entries. It then shows the entry chosen by the loaded scene's name, so any
 * matched level displays 0. Home and Restart set time scale back to 1 before loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverScript : MonoBehaviour {
	public Text cashText;
	public int[] levelFailPrice;
	// Use this for initialization
	void Start () {
		Time.timeScale=0;
		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
		// levelFailPrice needs at least ten entries, or this loop throws.
		for(int i=0;i<10;i++){
			levelFailPrice[i]=0;	
		}
		GetLevelFailPrice();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Home(){
		Time.timeScale=1;
		Application.LoadLevel("MainMenu");
	}

	public void Restart(){
		Time.timeScale=1;
		Application.LoadLevel(Application.loadedLevel);
	}
	private void GetLevelFailPrice(){
		
		// Picks by scene name, not by CurrentLevel as the win dialog does. Every level loads scene
		// Level1, so index 0 is chosen there.
		if (Application.loadedLevelName == "Level1") {
			cashText.text=string.Empty+levelFailPrice[0];
		}
		else if (Application.loadedLevelName == "Level2") {
			cashText.text=string.Empty+levelFailPrice[1];
		}
		else if (Application.loadedLevelName == "Level3") {
			cashText.text=string.Empty+levelFailPrice[2];
		}
		else if (Application.loadedLevelName == "Level4") {
			cashText.text=string.Empty+levelFailPrice[3];
		}
		else if (Application.loadedLevelName == "Level5") {
			cashText.text=string.Empty+levelFailPrice[4];
		}
		else if (Application.loadedLevelName == "Level6") {
			cashText.text=string.Empty+levelFailPrice[5];
		}
		else if (Application.loadedLevelName == "Level7") {
			cashText.text=string.Empty+levelFailPrice[6];
		}
		else if (Application.loadedLevelName == "Level8") {
			cashText.text=string.Empty+levelFailPrice[7];
		}
		else if (Application.loadedLevelName == "Level9") {
			cashText.text=string.Empty+levelFailPrice[8];
		}
		else if (Application.loadedLevelName == "Level10") {
			cashText.text=string.Empty+levelFailPrice[9];
		}
	}
}
