using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time, each from a fresh MainMenu and no prefs.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Play {
	protected const string Menu = "click BsicFlowScriptHandler ", Shop = "click BusSelectionHandler ";

	protected Play () {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Program.Start ();
		Engine.Printed.Clear ();
	}

	// Typed as at the start's prompt, each line followed by a frame.
	protected static void Do (params string[] lines) {
		foreach (string line in lines)
			Program.Run (line);
	}

	protected static bool Shown (string name) {
		return GameObject.Find (name);
	}

	protected static string Text (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	protected static bool Playing () {
		return GameObject.Find ("BgMusic").GetComponent<AudioSource> ().isPlaying;
	}

	protected static int Asked (string what) {
		return Engine.Printed.Count (line => line.StartsWith (what));
	}

	protected static void ToShop (int lefts = 0) {
		Do (Menu + "playButtonClicked");
		for (int i = 0; i < lefts; i++)
			Do (Shop + "leftButtonClicked");
	}

	protected static void Level (int level, int lefts = 0) {
		ToShop (lefts);
		Do (Shop + "SelectButtonClicked", "click LevelHandlerScript levelButtonClicked " + level);
	}

	protected static void ParkAndBoard (string bus = "Bus1") {
		Do ("enter Parking " + bus, "wait 3");
		for (int p = 1; p <= 3; p++)
			Do ("enter Passenger" + p + " " + bus);
	}
}
