/*
 * Runs the main menu from PlayerPrefs. Start decides whether to open the rate dialog, restores
 * music on or off, and hides the object for the stored control choice. The button handlers write
 * the same keys back. Music uses 0 for on and 1 for off. Controllers uses 0, 1 and 2 for the tilt,
 * button and steer options, and the chosen option's object is the one hidden. The scene needs a
 * GameObject named BgMusic with an AudioSource and a GoogleMobileAdsDemoScript.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class BsicFlowScriptHandler : MonoBehaviour
{
		public GameObject isTilt;
		public GameObject isButton;
		public GameObject isSteer;
		public GameObject musicbutton;
		public GameObject musicOffButton;
		public GameObject ExitDialogue;
		public GameObject RateusDialogue;
		public GameObject settingMenu;
		public bool isBackClicked;

		void Awake ()
		{
				// Unity Ads is initialised in Awake, with test mode off, so it starts before any
				// Start method runs.
				Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		}

		void Start ()
		{
				// ShowRateDialog starts at 1 and goes up on every start, so the dialog can open
				// only on even counts. The first run reads 1 and stores 2; the second run reads 2
				// and opens it. rateDialogueShow sets AlreadyRated, so this happens at most once.
				int showR = PlayerPrefs.GetInt ("ShowRateDialog", 1);
				int rated = PlayerPrefs.GetInt ("AlreadyRated");
				
				if (rated == 0 && showR % 2 == 0) {
						rateDialogueShow ();
				}
				
				showR = showR + 1;
				PlayerPrefs.SetInt ("ShowRateDialog", showR);
				// This debug print uses GetInt's default of 0, but the checks below treat a
				// missing Controllers key as 1.
				print (PlayerPrefs.GetInt ("Controllers"));
				int music = PlayerPrefs.GetInt ("Music", 0);
				if (music == 0) {
						GameObject.Find ("BgMusic").GetComponent<AudioSource> ().Play ();
						musicbutton.SetActive (true);
						musicOffButton.SetActive (false);
				} else {
						GameObject.Find ("BgMusic").GetComponent<AudioSource> ().Stop ();
						musicbutton.SetActive (false);
						musicOffButton.SetActive (true);
				}
				// A missing key counts as 1 (button option). Values outside 0–2 leave all three
				// objects as the scene set them.
				if (PlayerPrefs.GetInt ("Controllers", 1) == 0) {
						isTilt.SetActive (false);
						isButton.SetActive (true);
						isSteer.SetActive (true);
        
				} else if (PlayerPrefs.GetInt ("Controllers", 1) == 1) {
						isTilt.SetActive (true);
						isButton.SetActive (false);
						isSteer.SetActive (true);
				} else if (PlayerPrefs.GetInt ("Controllers", 1) == 2) {
						isTilt.SetActive (true);
						isButton.SetActive (true);
						isSteer.SetActive (false);
        
				}
		}

		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						ExitDialogue.SetActive (true);
						FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
        
        
				}
    
		}

		public void playButtonClicked ()
		{
        
				Application.LoadLevel ("Bus Selection");
		}

		public void settingButtonClicked ()
		{
				settingMenu.SetActive (true);
        
		}

		public void crossButtonClicked ()
		{
				FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
				settingMenu.SetActive (false);
		}

		public void buttonoptionCLicked ()
		{
				isSteer.SetActive (true);
				isTilt.SetActive (true);
				isButton.SetActive (false);
				PlayerPrefs.SetInt ("Controllers", 1);
    
		}

		public void steerOptionCLicked ()
		{
				isSteer.SetActive (false);
				isTilt.SetActive (true);
				isButton.SetActive (true);
				PlayerPrefs.SetInt ("Controllers", 2);
		}

		public void tiltOptionCLicked ()
		{
        
				PlayerPrefs.SetInt ("Controllers", 0);
				isSteer.SetActive (true);
				isTilt.SetActive (false);
				isButton.SetActive (true);
		}

		/// <summary>
		/// This handler is wired to the "music on" button, so clicking it stops the music and
		/// stores 1 (off).
		/// </summary>
		public void musicPlayButtonClicked ()
		{
				GameObject.Find ("BgMusic").GetComponent<AudioSource> ().Stop ();
				PlayerPrefs.SetInt ("Music", 1);
				musicbutton.SetActive (false);
				musicOffButton.SetActive (true);
    
		}

		/// <summary>
		/// Turns the music back on, stores 0 and swaps the buttons again.
		/// </summary>
		public void musicOffButtonClicked ()
		{
				PlayerPrefs.SetInt ("Music", 0);
				musicbutton.SetActive (true);
				musicOffButton.SetActive (false);
				FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
				GameObject.Find ("BgMusic").GetComponent<AudioSource> ().Play ();
		}

		public void MoreAppsClicked ()
		{
				Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Studio");
		}

		public void rateDialogueShow ()
		{
				// The flag is set when the dialog opens, not when the player rates. Start never
				// shows it again, whichever button closes it.
				PlayerPrefs.SetInt ("AlreadyRated", 1);
				RateusDialogue.SetActive (true);
		}

		public void RateUsButtonClicked ()
		{
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.selvero.off.road.hill.climb.bus.sim");
		}

		public void YesButtonClicked ()
		{
				Application.Quit ();
				
		}

		public void NoButtoonClicked ()
		{
				ExitDialogue.SetActive (false);
		}

		public void notNowButtonClicked ()
		{
				RateusDialogue.SetActive (false);
		}

		public void rateAppNowButtonCLicked ()
		{
				RateUsButtonClicked ();
		}

}
