// The four scenes' objects as their scene files would hold them, built in code: an object holding
// a script is named after the script, any other after the field that holds it.
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// The constructor adds the object to Engine's scene list, so an object made inactive here is
	/// still listed but hidden from GameObject.Find until a script activates it.
	/// </summary>
	static GameObject Obj (string name, bool active = true, GameObject parent = null) {
		GameObject made = new GameObject (name);
		made.SetActive (active);
		if (parent)
			made.transform.parent = parent.transform;
		return made;
	}

	/// <summary>
	/// A fresh object carrying a single component of type T, named by the caller, so a test can
	/// find the component by name.
	/// </summary>
	static T Add<T> (string name, bool active = true, GameObject parent = null) where T : Component, new () {
		return Obj (name, active, parent).AddComponent<T> ();
	}

	/// <summary>
	/// Names are the field plus an index: Objs("locks", 10, true) makes locks0 to locks9.
	/// </summary>
	static GameObject[] Objs (string field, int count, bool active) {
		return Enumerable.Range (0, count).Select (i => Obj (field + i, active)).ToArray ();
	}

	public static void MainMenu () {
		Add<GoogleMobileAdsDemoScript> ("GoogleMobileAdsDemoScript");
		Add<AudioSource> ("BgMusic");
		// All three control-scheme buttons and both music buttons start shown and the three
		// dialogues hidden; which buttons stay visible is left to the scripts' Start.
		BsicFlowScriptHandler menu = Add<BsicFlowScriptHandler> ("BsicFlowScriptHandler");
		menu.isTilt = Obj ("isTilt");
		menu.isButton = Obj ("isButton");
		menu.isSteer = Obj ("isSteer");
		menu.musicbutton = Obj ("musicbutton");
		menu.musicOffButton = Obj ("musicOffButton");
		menu.ExitDialogue = Obj ("ExitDialogue", false);
		menu.RateusDialogue = Obj ("RateusDialogue", false);
		menu.settingMenu = Obj ("settingMenu", false);
		Add<MainMenuHandler> ("MainMenuHandler");
	}

	public static void BusSelection () {
		Add<GoogleMobileAdsDemoScript> ("GoogleMobileAdsDemoScript");
		Add<AudioSource> ("BgMusic");
		BusSelectionHandler shop = Add<BusSelectionHandler> ("BusSelectionHandler");
		shop.leftButton = Obj ("leftButton");
		shop.rightButton = Obj ("rightButton");
		shop.bus1 = Obj ("bus1");
		// Only bus1 and its info start active; the browse buttons swap which bus and info are
		// shown.
		shop.bus2 = Obj ("bus2", false);
		shop.bus3 = Obj ("bus3", false);
		shop.bus4 = Obj ("bus4", false);
		shop.bus1Info = Obj ("bus1Info");
		shop.bus2Info = Obj ("bus2Info", false);
		shop.bus3Info = Obj ("bus3Info", false);
		shop.bus4Info = Obj ("bus4Info", false);
		shop.Locked = Obj ("Locked", false);
		// These three status entries and the three prices match buses 2 to 4, bus 1 having none:
		// buying bus4 from 9000 leaves 1000, so 8000 at index 2 is bus4's price.
		shop.busesStatus = Objs ("busesStatus", 3, false);
		shop.buyButton = Obj ("buyButton", false);
		shop.selectbutton = Obj ("selectbutton");
		shop.mainCamera = Obj ("mainCamera");
		shop.busPrice = Add<Text> ("busPrice");
		shop.userCashText = Add<Text> ("userCashText");
		shop.busPrices = new[] { 3000, 5000, 8000 };
		shop.buyDialogue = Obj ("buyDialogue", false);
		shop.NotEnoughCashDialog = Obj ("NotEnoughCashDialog", false);
		shop.videoButton = Obj ("videoButton");
	}

	public static void LevelSlection () {
		Add<GoogleMobileAdsDemoScript> ("GoogleMobileAdsDemoScript");
		Add<AudioSource> ("BgMusic");
		// The Loading image starts disabled so that a script enabling it is observable before the
		// next level loads.
		Add<Image> ("Loading").enabled = false;
		Add<LevelHandlerScript> ("LevelHandlerScript").locks = Objs ("locks", 10, true);
	}

	public static void Level1 () {
		Add<GoogleMobileAdsDemoScript> ("GoogleMobileAdsDemoScript");
		// All four buses start inactive and carry the Player tag that PassengerScript checks
		// before taking a passenger aboard.
		GameObject[] buses = new GameObject[4];
		for (int i = 0; i < buses.Length; i++) {
			buses [i] = Obj ("Bus" + (i + 1), false);
			buses [i].tag = "Player";
			buses [i].AddComponent<Rigidbody> ();
			buses [i].AddComponent<Collider> ();
			buses [i].AddComponent<DriveController> ();
		}
		GameObject mainCamera = Obj ("MainCamera");
		// The parking camera starts hidden at (80, 10, 0) with a Rigidbody of its own, and only
		// the first three buses are given to it as targets.
		LookAtTarget look = Add<LookAtTarget> ("ParkingCamera", false);
		look.gameObject.AddComponent<Rigidbody> ();
		look.transform.position = new Vector3 (80, 10, 0);
		look.target = buses [0].transform;
		look.target1 = buses [1].transform;
		look.target2 = buses [2].transform;
		// One hidden parking image with no fill, shared by all ten stops below as their progress
		// bar.
		Image parkingImage = Add<Image> ("parkingImage", false);
		parkingImage.fillAmount = 0;

		GameplayScript game = Add<GameplayScript> ("GameplayScript");
		game.Buses = buses;
		game.GameButtons = Objs ("GameButtons", 2, true);
		game.leftbutton = Obj ("leftbutton");
		game.rightButton = Obj ("rightButton");
		game.Steer = Obj ("Steer");
		game.TimeText = Add<Text> ("TimeText");
		game.userCashText = Add<Text> ("userCashText");
		game.kphText = Add<Text> ("kphText");
		game.mphText = Add<Text> ("mphText");
		game.levelText = Add<Text> ("levelText");
		game.character = Obj ("character");
		game.character.AddComponent<Animator> ();
		game.character.AddComponent<splineMove> ().enabled = false;
		game.LevelTime = 120;
		game.objectiveDailogue = Obj ("objectiveDailogue");
		// Both end dialogues start hidden and hold their cash Text as first child, which the level
		// tests read through GetChild(0). levelWinPrice and levelFailPrice have one entry for each
		// of the ten levels.
		GameCompletehanlder win = Add<GameCompletehanlder> ("GameCompletehanlder", false);
		// A second object named userCashText: once the win dialog shows, GameObject.Find still
		// returns the gameplay one, made earlier, because the search goes in creation order.
		win.userCashText = Add<Text> ("userCashText", true, win.gameObject);
		win.levelWinPrice = new[] { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
		game.GameCompleteDialog = win.gameObject;
		GameOverScript fail = Add<GameOverScript> ("GameOverScript", false);
		fail.cashText = Add<Text> ("cashText", true, fail.gameObject);
		fail.levelFailPrice = new[] { 50, 50, 50, 50, 50, 50, 50, 50, 50, 50 };
		game.GameFailDialog = fail.gameObject;
		Add<PauseMenuScript> ("PauseMenuScript").pauseMenu = Obj ("pauseMenu", false);

		// Level1 to Level10 sit inactive under LevelHndler, each with an active Parking stop at x
		// = n * 100, z = 50, so level 2's stop is at (200, 0, 50). Each stop has a marker and a
		// hidden Characters group of three passengers, and all stops share the image, cameras and
		// buses.
		GameObject levels = Obj ("LevelHndler");
		for (int n = 1; n <= 10; n++) {
			FinalPositionScript stop = Add<FinalPositionScript> ("Parking", true, Obj ("Level" + n, false, levels));
			stop.transform.position = new Vector3 (n * 100, 0, 50);
			Obj ("marker", true, stop.gameObject);
			stop.Characters = Obj ("Characters", false, stop.gameObject);
			for (int p = 1; p <= 3; p++) {
				GameObject passenger = Obj ("Passenger" + p, true, stop.Characters);
				passenger.AddComponent<Animator> ();
				passenger.AddComponent<splineMove> ().enabled = false;
				passenger.AddComponent<Collider> ();
				passenger.AddComponent<PassengerScript> ();
			}
			stop.parkingImage = parkingImage;
			stop.MainCamera = mainCamera;
			stop.ParkingCamera = look.gameObject;
			stop.Buses = buses;
		}
	}
}
