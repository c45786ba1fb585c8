// Stand-in for the Unity engine (UnityEngine): only the members these scripts use, holding state
// and nothing drawn, heard or simulated; Engine is the frame step that a host drives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Only a null check here; Unity's operator also gives false for an object that has been
		/// destroyed.
		/// </summary>
		public static implicit operator bool (Object exists) {
			return exists != null;
		}

		/// <summary>
		/// Unlike Unity, which copies the whole object with its components and children, this stub
		/// makes an empty object with only the name plus "(Clone)" and the tag, and the cast throws
		/// if the original is not a GameObject.
		/// </summary>
		public static Object Instantiate (Object original) {
			GameObject prefab = (GameObject)original;
			GameObject clone = new GameObject (prefab.name + "(Clone)");
			clone.tag = prefab.tag;
			return clone;
		}

		public static T FindObjectOfType<T> () where T : Object {
			return Engine.Live ().OfType<T> ().FirstOrDefault ();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) : this (name, true) {
		}

		internal GameObject (string name, bool inScene) {
			this.name = name;
			transform = AddComponent<Transform> ();
			if (inScene)
				Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			active = value;
		}

		/// <summary>
		/// Matches by name only; Unity's GameObject.Find also accepts a path with slashes through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		// Calls the named method, private ones too, on every script of this object.
		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ())
				received |= Engine.Call (script, methodName, value);
			if (!received)
				Engine.Print ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public static void print (object message) {
			Engine.Print (message + "");
		}

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((this, methodName, Time.time + time));
		}
	}

	public class Transform : Component {
		/// <summary>
		/// One stored value that no parent offsets, whereas Unity's position is the world position
		/// worked out through the parents.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		public Transform FindChild (string name) {
			return children.FirstOrDefault (child => child.gameObject.name == name);
		}

		public void LookAt (Transform target) {
			rotation = Quaternion.LookRotation (target.position - position);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		// A turn about y toward forward, then a tilt about x; with the world's up there is no roll.
		public static Quaternion LookRotation (Vector3 forward) {
			double yaw = Math.Atan2 (forward.x, forward.z) / 2;
			double pitch = -Math.Atan2 (forward.y, Math.Sqrt (forward.x * forward.x + forward.z * forward.z)) / 2;
			return new Quaternion ((float)(Math.Cos (yaw) * Math.Sin (pitch)), (float)(Math.Sin (yaw) * Math.Cos (pitch)),
				(float)(-Math.Sin (yaw) * Math.Sin (pitch)), (float)(Math.Cos (yaw) * Math.Cos (pitch)));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
			t = Math.Clamp (t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			float sign = dot < 0 ? -1 : 1;
			double angle = Math.Acos (Math.Min (1, dot * sign));
			double wa = 1 - t, wb = t * sign;
			if (angle > 1e-4) {
				wa = Math.Sin ((1 - t) * angle) / Math.Sin (angle);
				wb = Math.Sin (t * angle) / Math.Sin (angle) * sign;
			}
			return new Quaternion ((float)(a.x * wa + b.x * wb), (float)(a.y * wa + b.y * wb), (float)(a.z * wa + b.z * wb), (float)(a.w * wa + b.w * wb));
		}
	}

	/// <summary>
	/// Velocity is only stored and never moves the object, where Unity's physics would move the
	/// body by it.
	/// </summary>
	public class Rigidbody : Component {
		public bool isKinematic, freezeRotation;
		public Vector3 velocity;
	}

	/// <summary>
	/// No trigger or collision messages come from this stub, unlike Unity's physics; they arrive
	/// only when sent by name.
	/// </summary>
	public class Collider : Component {
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}

		public bool GetBool (string name) {
			return bools.TryGetValue (name, out bool value) && value;
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	/// <summary>
	/// Values live only in Engine.Prefs for the run, whereas Unity writes them to storage that
	/// outlasts the program.
	/// </summary>
	public static class PlayerPrefs {
		public static int GetInt (string key, int defaultValue = 0) {
			return Engine.Prefs.TryGetValue (key, out object value) && value is int number ? number : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0) {
			return Engine.Prefs.TryGetValue (key, out object value) && value is float number ? number : defaultValue;
		}

		public static void SetInt (string key, int value) {
			Engine.Prefs [key] = value;
		}

		public static void SetFloat (string key, float value) {
			Engine.Prefs [key] = value;
		}

		public static void DeleteAll () {
			Engine.Prefs.Clear ();
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel (string name) {
			Engine.Ask (Engine.scenes.FindIndex (scene => string.Equals (scene.name, name, StringComparison.OrdinalIgnoreCase)), name);
		}

		public static void LoadLevel (int index) {
			Engine.Ask (index, "#" + index);
		}

		public static void OpenURL (string url) {
			Engine.Print ("OpenURL " + url);
		}

		public static void Quit () {
			Engine.quit = true;
			Engine.Print ("Quit");
		}
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, time;
	}

	/// <summary>
	/// Only Escape exists here; Unity's KeyCode lists every key.
	/// </summary>
	public enum KeyCode {
		Escape
	}

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return Engine.keysDown.Contains (key);
		}
	}

	public static class Resources {
		// A prefab is a file of that name in the Resources folder beside the program.
		public static Object Load (string path) {
			string folder = Path.Combine (AppContext.BaseDirectory, "Resources");
			bool found = Directory.Exists (folder) && Directory.GetFiles (folder).Any (file => Path.GetFileNameWithoutExtension (file) == path);
			// The object returned is bare and outside the scene's object list, whereas Unity
			// returns the stored asset with its contents.
			return found ? new GameObject (path, false) : null;
		}
	}

	// The engine's loop, driven by a host: the scenes in build order, one frame at a time, the keys
	// pressed, the PlayerPrefs and every line printed.
	public static class Engine {
		public static readonly SortedDictionary<string, object> Prefs = new SortedDictionary<string, object> ();
		public static readonly List<string> Printed = new List<string> ();
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		internal static readonly List<(MonoBehaviour script, string method, float at)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		static HashSet<KeyCode> keysPressed = new HashSet<KeyCode> ();
		static int pending = -1;

		public static IEnumerable<GameObject> Objects { get { return objects; } }

		public static void AddScene (string name, Action build) {
			scenes.Add ((name, build));
		}

		// Counts for Input.GetKeyDown in the next frame only.
		public static void Press (KeyCode key) {
			keysPressed.Add (key);
		}

		public static void Print (string line) {
			Console.WriteLine (line);
			Printed.Add (line);
		}

		internal static void Ask (int index, string name) {
			if (index < 0 || index >= scenes.Count)
				Print ("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				pending = index;
		}

		// A level asked for during the frame replaces the scene at its end, the last one asked winning.
		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			keysDown = keysPressed;
			keysPressed = new HashSet<KeyCode> ();
			Begin ();
			Send ("Update");
			Send ("LateUpdate");
			foreach (var due in invokes.Where (invoke => invoke.at <= Time.time).ToList ()) {
				invokes.Remove (due);
				Call (due.script, due.method, null);
			}
			if (pending >= 0) {
				objects.Clear ();
				invokes.Clear ();
				Application.loadedLevel = pending;
				Application.loadedLevelName = scenes [pending].name;
				pending = -1;
				scenes [Application.loadedLevel].build ();
			}
			Begin ();
		}

		// The components of the scene's active objects.
		internal static IEnumerable<Component> Live () {
			return objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components);
		}

		static List<MonoBehaviour> Scripts () {
			return Live ().OfType<MonoBehaviour> ().ToList ();
		}

		// Awake once for scripts on active objects, then Start once for the enabled ones, until
		// those calls activate no more.
		static void Begin () {
			List<MonoBehaviour> waiting;
			while ((waiting = Scripts ().Where (s => !s.awoken || s.enabled && !s.started).ToList ()).Count > 0) {
				foreach (MonoBehaviour script in waiting.Where (s => !s.awoken)) {
					script.awoken = true;
					Call (script, "Awake", null);
				}
				foreach (MonoBehaviour script in waiting.Where (s => s.enabled && !s.started)) {
					script.started = true;
					Call (script, "Start", null);
				}
			}
		}

		static void Send (string method) {
			foreach (MonoBehaviour script in Scripts ())
				if (script.started && script.enabled && script.gameObject.activeInHierarchy)
					Call (script, method, null);
		}

		// An exception in a script is printed and the game goes on, as in the engine's console.
		internal static bool Call (MonoBehaviour script, string method, object value) {
			MethodInfo info = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null)
				return false;
			ParameterInfo[] parameters = info.GetParameters ();
			object[] args = parameters.Length == 0 ? null : new[] { value is IConvertible ? Convert.ChangeType (value, parameters [0].ParameterType, CultureInfo.InvariantCulture) : value };
			try {
				info.Invoke (script, args);
			} catch (TargetInvocationException e) {
				Print (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
			return true;
		}
	}
}
