// The start, the part of the engine's player that a host plays: it registers the four scenes in
// build order, loads MainMenu and runs one frame after each typed command.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each typed command goes through Run and ends with one more frame, so the host never advances
/// time except through Start, Run or a wait command.
/// </summary>
public static class Program {
	/// <summary>
	/// Seconds per simulated frame, so 20 frames make one second; the wait command turns its
	/// seconds into a count of these frames.
	/// </summary>
	public const float Step = 0.05f;

	/// <summary>
	/// The order of these calls gives each scene's build index, 0 for MainMenu to 3 for Level1,
	/// which LoadLevel by number depends on; names are matched without regard to case.
	/// </summary>
	static Program () {
		Engine.AddScene ("MainMenu", Scenes.MainMenu);
		Engine.AddScene ("Bus Selection", Scenes.BusSelection);
		Engine.AddScene ("LevelSlection", Scenes.LevelSlection);
		Engine.AddScene ("Level1", Scenes.Level1);
	}

	public static void Main () {
		Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	/// <summary>
	/// LoadLevel only marks the scene as pending, and the Frame call that follows builds it and
	/// runs its Awake and Start.
	/// </summary>
	public static void Start () {
		Engine.quit = false;
		Application.LoadLevel ("MainMenu");
		Engine.Frame (Step);
	}

	public static void Run (string line) {
		string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float number = 0;
		bool numbered = word.Length > 1 && float.TryParse (word [^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		// The key joins the first word to the word count: "click GameplayScript ShowGameButtons"
		// gives "click3". A case with "when numbered" also needs the last word to parse as an
		// invariant-culture float.
		switch (word.Length > 0 ? word [0] + word.Length : "") {
		case "click3":
			Find (word [1])?.SendMessage (word [2]);
			break;
		case "click4" when numbered:
			Find (word [1])?.SendMessage (word [2], number);
			break;
		case "key2" when Enum.TryParse (word [1], true, out KeyCode key):
			Engine.Press (key);
			break;
		case "wait2" when numbered:
			// This loop runs one frame fewer than the rounded count because Run's own final frame
			// makes up the total: "wait 1" gives Math.Round(20) = 20, the loop runs 19 frames, and
			// with the closing frame that is 20 frames, one second.
			for (int frame = 1; frame < Math.Round (number / Step); frame++)
				Engine.Frame (Step);
			break;
		case "enter3":
		case "exit3":
			GameObject other = Find (word [2]);
			if (other)
				Find (word [1])?.SendMessage (word [0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other.GetComponent<Collider> ());
			break;
		case "drive3" when numbered:
			Rigidbody body = Find (word [1])?.GetComponent<Rigidbody> ();
			if (body)
				body.velocity = new Vector3 (0, 0, number);
			break;
		case "show1":
			Show ();
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
		// Unknown and failed commands also advance time by one frame.
		Engine.Frame (Step);
	}

	/// <summary>
	/// Warns and returns null when no active object has the name, which is why the callers use ?.
	/// or test the result.
	/// </summary>
	static GameObject Find (string name) {
		GameObject found = GameObject.Find (name);
		if (!found)
			Console.WriteLine ("no active object " + name);
		return found;
	}

	static void Show () {
		Console.WriteLine ("scene " + Application.loadedLevelName);
		foreach (GameObject shown in Engine.Objects.Where (g => g.activeInHierarchy)) {
			string line = "  " + shown.name;
			// Indents two spaces for each ancestor, so the printout shows the hierarchy.
			for (Transform parent = shown.transform.parent; parent; parent = parent.parent)
				line = "  " + line;
			Text text = shown.GetComponent<Text> ();
			Image image = shown.GetComponent<Image> ();
			AudioSource audio = shown.GetComponent<AudioSource> ();
			if (text)
				line += " \"" + text.text + "\"";
			if (image && image.enabled)
				line += " fill " + image.fillAmount.ToString ("0.00", CultureInfo.InvariantCulture);
			if (audio)
				line += audio.isPlaying ? " playing" : " silent";
			Console.WriteLine (line);
		}
		Console.WriteLine ("prefs " + string.Join (" ", Engine.Prefs.Select (pref => pref.Key + "=" + Convert.ToString (pref.Value, CultureInfo.InvariantCulture))));
	}
}
