/*
 * Runs the bus selection screen as a carousel over four buses indexed by counter, from 1 to 4.
 * Each arrow click swaps the visible bus model and info panel, then calls busStatus. busStatus
 * sets the lock, buy and select buttons from the PlayerPrefs keys Bus1Status to Bus4Status. Start
 * unlocks buses 2 and 3 from level progress. Bus 4 is bought with the UserCash balance. Selecting
 * an owned bus stores SelectedBus and loads level selection. busesStatus and busPrices are indexed
 * by bus number minus 2, so they serve buses 2 to 4.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class BusSelectionHandler : MonoBehaviour
{
		
		public GameObject leftButton;
		public GameObject rightButton;
		public GameObject bus1;
		public GameObject bus2;
		public GameObject bus3;
		public GameObject bus4;
		public GameObject Locked;
		public GameObject buyButton;
		public GameObject selectbutton;
		public GameObject mainCamera;
		public Text busPrice;
		public Text userCashText;
		/// <summary>
		/// Starts at 1, which matches bus 1 shown first. Update and every handler read it.
		/// </summary>
		int counter = 1;
		public int[] busPrices;
		public GameObject[] busesStatus;
		/// <summary>
		/// Holds the per-bus lock overlay that busStatus last set. The arrow handlers hide it
		/// before moving on.
		/// </summary>
		GameObject checkBusesStatus;
		public GameObject buyDialogue;
		public GameObject NotEnoughCashDialog;
		int status;
		public GameObject bus1Info;
		public GameObject bus2Info;
		public GameObject bus3Info;
		public GameObject bus4Info;
		public GameObject videoButton;
		void Awake ()
	{
				print ("TotalLevels" + PlayerPrefs.GetInt ("totalLevels"));
		}

		void Start ()
		{
		
				int music = PlayerPrefs.GetInt ("Music", 0);
				if (music == 0) {
						GameObject.Find ("BgMusic").GetComponent<AudioSource> ().Play ();
				} else {
						GameObject.Find ("BgMusic").GetComponent<AudioSource> ().Stop ();
				}

				// Checked once, when the scene starts. The video button does not appear later if
				// an ad becomes ready afterwards.
				if (Advertisement.IsReady()) {
						videoButton.SetActive (true);
				} else {
						videoButton.SetActive (false);
				}

				// Gameplay and fail screens leave time frozen at 0. Time scale carries across
				// scene loads, so it is restored here.
				Time.timeScale = 1;
				PlayerPrefs.GetInt ("Bus1Status", 1);
				// Bus 2 is owned from 4 open levels on and bus 3 from 6; below those they are
				// written back to locked every time this scene opens.
				if (PlayerPrefs.GetInt ("totalLevels") >= 4) {
						PlayerPrefs.SetInt ("Bus2Status", 1);
				} else {
						PlayerPrefs.SetInt ("Bus2Status", 0);
				}
				if (PlayerPrefs.GetInt ("totalLevels") >= 6) {
						PlayerPrefs.SetInt ("Bus3Status", 1);
				} else {
						PlayerPrefs.SetInt ("Bus3Status", 0);
				}
				PlayerPrefs.GetInt ("Bus4Status", 0);
				// A new player with no stored cash starts at 500.
				int cash = PlayerPrefs.GetInt ("UserCash", 500);
				userCashText.text = cash + " ";
		
		}

		void Update ()
		{
				// Each frame this hides the arrow that leads past an end: rightButton at bus 1,
				// leftButton at bus 4.
				if (counter == 1) {
						rightButton.SetActive (false);
				} else {
						rightButton.SetActive (true);
				}
		
				if (counter == 4) {
						leftButton.SetActive (false);
				} else {
						leftButton.SetActive (true);
				}
		}

		public void rightButtonClicked ()
		{
				if (counter == 2) {
						bus2.SetActive (false);
						bus1.SetActive (true);
						bus2Info.SetActive (false);
						bus1Info.SetActive (true);
						checkBusesStatus.SetActive (false);
				}
		
				if (counter == 3) {
						bus3.SetActive (false);
						bus2.SetActive (true);
						bus3Info.SetActive (false);
						bus2Info.SetActive (true);
						checkBusesStatus.SetActive (false);
				}
		
				if (counter == 4) {
						bus4.SetActive (false);
						bus3.SetActive (true);
						bus4Info.SetActive (false);
						bus3Info.SetActive (true);
						checkBusesStatus.SetActive (false);
				}
		
				// Steps back one bus. From 1 it wraps to 4.
				if (counter == 1) {
						counter = 4;
				} else {
						counter--;
				}
		  busStatus(counter);
				
		}

		public void leftButtonClicked ()
		{
				if (counter == 1) {
						bus1.SetActive (false);
						bus2.SetActive (true);
						bus1Info.SetActive (false);
						bus2Info.SetActive (true);
				}
		
				if (counter == 2) {
						bus2.SetActive (false);
						bus3.SetActive (true);
						bus3Info.SetActive (true);
						bus2Info.SetActive (false);
						checkBusesStatus.SetActive (false);
				} else if (counter == 3) {
						bus3.SetActive (false);
						bus4.SetActive (true);
						bus3Info.SetActive (false);
						bus4Info.SetActive (true);
						checkBusesStatus.SetActive (false);
				}
		
				// Steps forward one bus. From 4 it wraps to 1.
				if (counter == 4) {
						counter = 1;
				} else {
						counter++;
				}
				busStatus (counter);
		}

		/// <summary>
		/// Example: busNo 3 with Bus3Status 0 shows Locked and busesStatus[1], and hides both buy
		/// and select. Buses 2 and 3 never show buy because levels unlock them. Bus 1 is always
		/// selectable. Only bus 4 offers buy while locked.
		/// </summary>
		public void busStatus (int busNo)
		{
				// A missing key reads 0, which counts as locked.
				status = PlayerPrefs.GetInt ("Bus" + busNo + "Status"); 
				if (busNo != 1 && busNo != 4) {
						if (status == 0) {
								Locked.SetActive (true);
								buyButton.SetActive (false);
								selectbutton.SetActive (false);
								checkBusesStatus = busesStatus [busNo - 2];
								checkBusesStatus.SetActive (true);
						} else if (status == 1) {
								Locked.SetActive (false);
								buyButton.SetActive (false);
								selectbutton.SetActive (true);
								checkBusesStatus = busesStatus [busNo - 2];
								checkBusesStatus.SetActive (false);
						}
				}

				else if (busNo == 1) {
						Locked.SetActive (false);
						buyButton.SetActive (false);
						selectbutton.SetActive (true);
				} else if (busNo == 4) {
						
						if (status == 0) {
								Locked.SetActive (true);
								buyButton.SetActive (true);
								selectbutton.SetActive (false);
								checkBusesStatus = busesStatus [busNo - 2];
								checkBusesStatus.SetActive (true);
						} else {
								buyButton.SetActive (false);
								Locked.SetActive (false);
								checkBusesStatus = busesStatus [busNo - 2];
								checkBusesStatus.SetActive (false);
								selectbutton.SetActive (true);
						}
				}
		
		}

		public void buyButtonClicked ()
		{
				int cash = PlayerPrefs.GetInt ("UserCash");
        
				// The entry check uses a fixed 8000, not busPrices. The amount actually charged
				// comes from busPrices in YesButtonClickedBuyDialog.
				if (cash >= 8000) {
						buyDialogue.SetActive (true);
						hideLockedButtons ();
				} else {
						NotEnoughCashDialog.SetActive (true);
						hideLockedButtons ();
				}
		
		}
		
		public void hideLockedButtons(){
				buyButton.SetActive(false);
				Locked.SetActive (false);
				leftButton.SetActive (false);
				rightButton.SetActive (false);
				
		}
		private void ShowLockedButtons(){
				buyButton.SetActive(true);
				Locked.SetActive (true);
				leftButton.SetActive (true);
				rightButton.SetActive (true);
				
		}
		public void OkButtonNotEnoughCash ()
		{
				NotEnoughCashDialog.SetActive (false);
				ShowLockedButtons();
		}

		public void NoButtonClickedBuyDialog ()
		{
				buyDialogue.SetActive (false);
				ShowLockedButtons();
		}

		public void YesButtonClickedBuyDialog ()
		{
				buyDialogue.SetActive (false);
				leftButton.SetActive (true);
				rightButton.SetActive (true);
				// Unlocks the bus at counter and charges busPrices[counter - 2]; for bus 4 that is
				// busPrices[2]. busStatus then redraws the buttons as owned.
				PlayerPrefs.SetInt ("Bus" + counter + "Status", 1);
				print ("BUs" + counter + "unlocked");
				int cash = PlayerPrefs.GetInt ("UserCash");
				cash = cash - busPrices [counter - 2];
				PlayerPrefs.SetInt ("UserCash", cash);
				userCashText.text = cash + " ";
				busStatus (counter);
		}

		public void SelectButtonClicked ()
		{

				int status = PlayerPrefs.GetInt ("Bus" + counter + "Status");
				// Bus 1 is allowed even with no stored status. Any other locked bus goes into the
				// buy flow instead.
				if (status == 1 || counter == 1) {
						PlayerPrefs.SetInt ("SelectedBus", counter);
						print ("Bus" + counter + "Selected");
						// This scene name must match the build settings exactly.
						Application.LoadLevel ("LevelSlection");
						
				} else {
						buyButtonClicked ();
				}
		}
		public void ShowAd() {
				Advertisement.Show ();
		}

		public void BackButtoClicked(){
				FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
				Application.LoadLevel ("MainMenu");
		}
}
