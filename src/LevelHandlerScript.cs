/*
 * Runs the level selection screen. It restores music and time scale, puts all ten lock overlays
 * on, then removes the first totalLevels of them. A level button stores CurrentLevel and loads
 * scene Level1, which serves every level.
 */
using UnityEngine;

public class LevelHandlerScript : MonoBehaviour {
		public GameObject[] locks;
		// Use this for initialization
		void Start ()
	{
		int music = PlayerPrefs.GetInt ("Music", 0);
		if (music == 0) {
			GameObject.Find ("BgMusic").GetComponent<AudioSource> ().Play ();
		} else {
			GameObject.Find ("BgMusic").GetComponent<AudioSource> ().Stop ();
		}

		Time.timeScale=1;
		int totalLevel=PlayerPrefs.GetInt("totalLevels",1);
		// locks needs at least ten entries, or this loop throws.
		for(int i=0;i<10;i++){
			locks[i].SetActive(true);
		}
		// Example: totalLevels 3 unlocks locks 0 to 2. The Length bound keeps a larger totalLevels
		// in range.
		for(int i=0;i<totalLevel && i<locks.Length;i++){
			locks[i].SetActive(false);
			
		}
	}
	
		// Update is called once per frame
		void Update ()
		{
		}

		public void levelButtonClicked (int levelNo)
		{
				PlayerPrefs.SetInt ("CurrentLevel", levelNo);
				// Needs an object named Loading with an Image component, which is turned on as a
				// loading cover.
				GameObject.Find ("Loading").GetComponent<UnityEngine.UI.Image> ().enabled = true;
				Application.LoadLevel ("Level1");
				print (levelNo);
				
		}

		public void backButtonClicked ()
		{
				FindObjectOfType<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
				Application.LoadLevel ("Bus Selection");
				
		}
}
