/*
 * Start reads CurrentLevel, SelectedBus and Controllers from PlayerPrefs to enable one level
 * child, one bus and one control set. The static flags isGameStarted and isGameComplete are shared
 * with other scripts. The timer counts only after ShowGameButtons sets isGameStarted. Update shows
 * bus speeds read from the PlayerPrefs floats BusSpeedInKPH and BusSpeedInMPH. The fail and
 * complete paths each show an interstitial, hide the controls and freeze time.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-level controller: loads the environment, enables the chosen level child and bus, sets controls and
/// runs the countdown that ends in fail.
/// </summary>
public class GameplayScript : MonoBehaviour
{

		public GameObject[] GameButtons;
		public static bool isGameStarted;
		public static bool isGameComplete;
		public GameObject leftbutton;
		public GameObject rightButton;
		public GameObject Steer;
		public Text TimeText;
		public Text userCashText;
		public Text kphText;
		public Text mphText;
		public GameObject character;
		public Text levelText;
		public float LevelTime;
		private float currentTime;
		public GameObject GameCompleteDialog;
		public GameObject GameFailDialog;
		public GameObject objectiveDailogue;
		public GameObject env;
		public GameObject[] Buses;

		public void Awake ()
		{
				// Resources.Load needs a prefab with this name under a Resources folder. Running
				// in Awake places the environment before any Start.
				env = Instantiate (Resources.Load ("Off Road City Env")) as GameObject;
		}

		void Start ()
		{
		 GameObject levelHandler=GameObject.Find("LevelHndler");
		 // Needs an object named LevelHndler with one child per level, in order: CurrentLevel 3
		 // enables child 2. A missing CurrentLevel reads 0 and gives index -1.
		 levelHandler.transform.GetChild(PlayerPrefs.GetInt("CurrentLevel")-1).gameObject.SetActive(true);
		 // SelectedBus defaults to 1, which enables Buses[0].
		 Buses [PlayerPrefs.GetInt ("SelectedBus", 1) - 1].SetActive (true);
		 levelText.text="Level  "+PlayerPrefs.GetInt("CurrentLevel");
				// Controllers 0 hides all on-screen steering, 1 shows the left and right buttons,
				// and 2 shows Steer. Only option 0 shows an interstitial here.
				if (PlayerPrefs.GetInt ("Controllers", 1) == 0) {
						Steer.SetActive (false);
						leftbutton.SetActive (false);
						rightButton.SetActive (false);
						FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
				}
				if (PlayerPrefs.GetInt ("Controllers", 1) == 1) {
						Steer.SetActive (false);
						leftbutton.SetActive (true);
						rightButton.SetActive (true);
				}
				if (PlayerPrefs.GetInt ("Controllers", 1) == 2) {
						Steer.SetActive (true);
						leftbutton.SetActive (false);
						rightButton.SetActive (false);
				}

				isGameStarted = false;
				isGameComplete = false;
				HideGameButtons ();
				// The timer is reset here but counts only once ShowGameButtons sets isGameStarted.
				currentTime = LevelTime;
		}

		public void HideGameButtons ()
		{
				foreach (GameObject gameButton in GameButtons) {
						gameButton.SetActive (false);
				}
		}

		public void ShowGameButtons ()
		{
				isGameStarted = true;
				foreach (GameObject gameButton in GameButtons) {
						gameButton.SetActive (true);
				}
				objectiveDailogue.SetActive(false);
		}

		void Update ()
		{
				kphText.text=string.Format("{0:0.0}",PlayerPrefs.GetFloat("BusSpeedInKPH"));
				mphText.text=string.Format("{0:0.0}",PlayerPrefs.GetFloat("BusSpeedInMPH"));
				// Pausing stops the countdown. Once time runs out, the else branch calls
				// ShowGameOver once, because it sets isGameComplete. A final negative value such
				// as -0.3 casts to 0 and shows "0 : 00".
				if (isGameStarted && currentTime>0 && !PauseMenuScript.isGamePaused) {
						currentTime = currentTime - Time.deltaTime;
						TimeText.text = ToMinuteSeconds (currentTime);
				} else if (isGameStarted && !isGameComplete && currentTime <= 0 && !PauseMenuScript.isGamePaused) {
						ShowGameOver ();
				}
		}
			public void ShowGameOver ()
		{
		FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
				isGameComplete = true;
				HideGameButtons ();
				GameFailDialog.SetActive (true);
		Time.timeScale=0;
		}

		public void ShowGameComplete ()
		{

				FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
				int TotalLevels = PlayerPrefs.GetInt ("totalLevels", 1);
				int currentLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);
				// Only beating the highest unlocked level unlocks another. With totalLevels 3,
				// finishing level 3 stores 4, while replaying level 2 leaves it at 3.
				if (currentLevel == TotalLevels) {
						TotalLevels++;
						PlayerPrefs.SetInt ("totalLevels", TotalLevels);
				}
				isGameComplete = true;
				HideGameButtons ();
				GameCompleteDialog.SetActive (true);
				Time.timeScale = 0;
		}
		/// <summary>
		/// Returns minutes and seconds: 75.4 gives "1 : 15", 65 gives "1 : 05".
		/// </summary>
		string ToMinuteSeconds (float time)
		{
				int minutes = (int)time / 60;
				int seconds = (int)time % 60;
				if (seconds < 10) {
						return minutes + " : 0" + seconds;
				} else {
						return minutes + " : " + seconds;
				}
		}
		public void testButonClicked(){
			character.GetComponent<Animator>().SetBool("walk",true);
			character.GetComponent<SWS.splineMove>().enabled=true;
		}
}
