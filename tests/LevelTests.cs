/*
 * Each test drives the Level1 scene with the same text commands a host would type, through helpers
 * of the Play base class, and then checks which objects are active, what Texts read, PlayerPrefs
 * and printed lines. The scene's objects come from Scenes.Level1, so names and numbers asserted
 * here follow its layout: stops at n * 100, rewards of 100 per level, a 120-second clock.
 */
using System;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play {
	static string WinText () {
		// The dialog's first child is its userCashText, as Scenes.Level1 makes it.
		return GameObject.Find ("GameCompletehanlder").transform.GetChild (0).GetComponent<Text> ().text;
	}

	[Fact]
	public void LevelOpensWithItsChildSchemeAndSelectedBus () {
		PlayerPrefs.SetInt ("totalLevels", 4);
		PlayerPrefs.SetInt ("Controllers", 2);
		Level (3, 1);
		// The "(Clone)" suffix is added by Object.Instantiate to the loaded prefab's name.
		Assert.True (Shown ("Off Road City Env(Clone)") && Shown ("Level3") && Shown ("Bus2") && Shown ("Steer"));
		Assert.False (Shown ("Level1") || Shown ("Bus1") || Shown ("leftbutton") || Shown ("rightButton"));
		// Two spaces between the word and the number.
		Assert.Equal ("Level  3", Text ("levelText"));
		Assert.False (Shown ("GameButtons0"));
		Assert.True (Shown ("objectiveDailogue"));
	}

	[Fact]
	public void TiltShowsNoControlsAndAnInterstitialButtonsShowTheArrows () {
		PlayerPrefs.SetInt ("Controllers", 0);
		Level (1);
		Assert.False (Shown ("Steer") || Shown ("leftbutton") || Shown ("rightButton"));
		Assert.Equal (1, Asked ("Interstitial"));
		PlayerPrefs.SetInt ("Controllers", 1);
		// The reload only happens at the end of the next frame, so the Frame call is needed before
		// checking.
		Application.LoadLevel ("Level1");
		Engine.Frame (Program.Step);
		Assert.False (Shown ("Steer"));
		Assert.True (Shown ("leftbutton") && Shown ("rightButton"));
	}

	[Fact]
	public void DrivingRunsTheClockAndShowsTheSpeed () {
		Level (1);
		Do ("click GameplayScript ShowGameButtons", "wait 1", "drive Bus1 10");
		Assert.True (Shown ("GameButtons1"));
		Assert.False (Shown ("objectiveDailogue"));
		Assert.Equal ("1 : 58", Text ("TimeText"));
		// Driving at 10 m/s gives 10 × 3.6 = 36.0 kph and 10 × 2.23694 = 22.37, shown as 22.4 mph,
		// by DriveController.
		Assert.Equal ("36.0", Text ("kphText"));
		Assert.Equal ("22.4", Text ("mphText"));
		Do ("wait 55");
		// Fifty-five more seconds take 1 : 58, that is 118 s, down to 63 s, shown as 1 : 03.
		Assert.Equal ("1 : 03", Text ("TimeText"));
	}

	[Fact]
	public void PauseStopsTheClockUntilResumed () {
		Level (1);
		Do ("click GameplayScript ShowGameButtons", "click PauseMenuScript PauseButtonClicked", "wait 5");
		Assert.True (PauseMenuScript.isGamePaused && Shown ("pauseMenu"));
		// With timeScale 0 Engine.Frame gives deltaTime 0, so the five seconds waited add nothing
		// to the clock.
		Assert.Equal ("1 : 59", Text ("TimeText"));
		Do ("click PauseMenuScript ResumeButtonClicked", "wait 1");
		Assert.False (PauseMenuScript.isGamePaused || Shown ("pauseMenu"));
		Assert.Equal ("1 : 58", Text ("TimeText"));
	}

	[Fact]
	public void TimeOutFailsTheLevelAndHomeLeavesIt () {
		Level (1);
		// 121 seconds is past the level's 120-second limit.
		Do ("click GameplayScript ShowGameButtons", "wait 121");
		Assert.True (Shown ("GameOverScript"));
		Assert.False (Shown ("GameButtons0"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (2, Asked ("Interstitial"));
		Assert.Equal ("0", Text ("cashText"));
		Do ("click GameOverScript Home");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void TimeOutFiresOnceAndRestartPlaysTheLevelAgain () {
		Level (4);
		Do ("click GameplayScript ShowGameButtons", "wait 121", "wait 10");
		// The extra ten seconds after the time-out add no further interstitial request, so the
		// count stays at 2.
		Assert.Equal (2, Asked ("Interstitial"));
		Do ("click GameOverScript Restart");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("GameOverScript"));
		Assert.Equal ("Level  4", Text ("levelText"));
	}

	[Fact]
	public void ParkingFillsThenParksAndWalksThePassengers () {
		Level (2);
		// "enter" and "wait 0.9" make 1 + 18 frames, about 0.95 s, and the check after 0.2 s more
		// (four frames) finds the camera switched, so the switch falls between about 0.95 s and
		// 1.15 s.
		Do ("enter Parking Bus1", "wait 0.9");
		Assert.True (Shown ("parkingImage") && Shown ("MainCamera"));
		Do ("wait 0.2");
		Assert.True (Shown ("ParkingCamera"));
		Assert.False (Shown ("MainCamera") || Shown ("marker"));
		foreach (GameObject bus in Engine.Objects.Where (g => g.name.StartsWith ("Bus"))) {
			Assert.True (bus.GetComponent<Rigidbody> ().isKinematic);
			// Level 2's stop is at x 200, z 50, and every bus is placed there, not only the one
			// driven.
			Assert.Equal ((200f, 50f), (bus.transform.position.x, bus.transform.position.z));
		}
		Do ("wait 1");
		Assert.False (Shown ("Passenger1"));
		Do ("wait 1");
		for (int p = 1; p <= 3; p++) {
			GameObject passenger = GameObject.Find ("Passenger" + p);
			Assert.True (passenger.GetComponent<Animator> ().GetBool ("walk") && passenger.GetComponent<splineMove> ().enabled);
		}
	}

	[Fact]
	public void LeavingTheStopEarlyEmptiesTheProgress () {
		Level (1);
		Do ("enter Parking Bus1", "wait 0.5", "exit Parking Bus1", "wait 1");
		Assert.False (Shown ("parkingImage") || Shown ("ParkingCamera"));
		// GameObject.Find skips inactive objects, so the hidden image is read from the full list.
		Assert.Equal (0, Engine.Objects.First (g => g.name == "parkingImage").GetComponent<Image> ().fillAmount);
	}

	[Fact]
	public void ThreePassengersAboardWinTheLevel () {
		Level (1);
		ParkAndBoard ();
		Assert.True (Shown ("GameCompletehanlder"));
		Assert.False (Shown ("Passenger1") || Shown ("Passenger3"));
		Assert.Equal (2, PlayerPrefs.GetInt ("totalLevels"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (1, Asked ("Interstitial"));
	}

	[Fact]
	public void OnlyTheBusTakesAPassengerAndOnlyOnce () {
		Level (1);
		Do ("enter Parking Bus1", "wait 3", "enter Passenger2 Passenger3");
		GameObject passenger = GameObject.Find ("Passenger1");
		Collider bus = GameObject.Find ("Bus1").GetComponent<Collider> ();
		// The message goes straight to the passenger twice; the isInTheBus flag in PassengerScript
		// counts it only once. The earlier enter gave Passenger2 an untagged collider, so it stays
		// shown.
		passenger.SendMessage ("OnTriggerEnter", bus);
		passenger.SendMessage ("OnTriggerEnter", bus);
		Assert.Equal (1, FinalPositionScript.PassengerCount);
		Assert.True (Shown ("Passenger2"));
	}

	[Fact]
	public void ReplayingAnEarlierLevelUnlocksNothing () {
		PlayerPrefs.SetInt ("totalLevels", 3);
		Level (1);
		ParkAndBoard ();
		Assert.True (Shown ("GameCompletehanlder"));
		// Winning level 1 leaves a stored 3 unchanged.
		Assert.Equal (3, PlayerPrefs.GetInt ("totalLevels"));
	}

	[Fact]
	public void WinPaysTheLevelsRewardNextPlaysOnAndHomeLeaves () {
		PlayerPrefs.SetInt ("totalLevels", 2);
		Level (2);
		ParkAndBoard ();
		Assert.Equal ("200", WinText ());
		// Cash 500 plus level 2's reward of 200 is 700; winning level 3 next adds 300 for 1000.
		Assert.Equal (700, PlayerPrefs.GetInt ("UserCash"));
		Do ("click GameCompletehanlder Next");
		Assert.Equal ("Level  3", Text ("levelText"));
		Assert.Equal (1, Time.timeScale);
		ParkAndBoard ();
		Assert.Equal (1000, PlayerPrefs.GetInt ("UserCash"));
		Do ("click GameCompletehanlder Home");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RestartPlaysTheLevelAgainAndNextAfterTheLastGoesHome () {
		PlayerPrefs.SetInt ("totalLevels", 10);
		Level (10);
		ParkAndBoard ();
		Do ("click GameCompletehanlder restart");
		Assert.Equal ("Level  10", Text ("levelText"));
		Assert.Equal (1, Time.timeScale);
		ParkAndBoard ();
		// Winning level 10 twice pays 1000 each time on top of 500, giving 2500.
		Assert.Equal (2500, PlayerPrefs.GetInt ("UserCash"));
		Do ("click GameCompletehanlder Next");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TestButtonWalksTheCharacter () {
		Level (1);
		Do ("click GameplayScript testButonClicked");
		GameObject character = GameObject.Find ("character");
		Assert.True (character.GetComponent<Animator> ().GetBool ("walk") && character.GetComponent<splineMove> ().enabled);
	}

	[Fact]
	public void ParkingCameraTurnsSmoothlyTowardTheBus () {
		Level (1);
		Do ("enter Parking Bus1", "wait 1.1");
		Transform camera = GameObject.Find ("ParkingCamera").transform;
		Assert.True (camera.GetComponent<Rigidbody> ().freezeRotation);
		Quaternion goal = Quaternion.LookRotation (GameObject.Find ("Bus1").transform.position - camera.position);
		// The absolute dot product of the two rotations is 1 when they match, whichever sign
		// either quaternion has.
		Func<float> closeness = () => Math.Abs (camera.rotation.x * goal.x + camera.rotation.y * goal.y + camera.rotation.z * goal.z + camera.rotation.w * goal.w);
		float before = closeness ();
		Do ("wait 0.05");
		// One frame brings the camera closer without reaching the goal, so it turns gradually and
		// does not snap.
		Assert.InRange (closeness (), before + 1e-4f, 0.9999f);
		Do ("wait 3");
		Assert.True (closeness () > 0.9999f);
	}
}
