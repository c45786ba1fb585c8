using UnityEngine;

/// <summary>
/// Pause menu: while isGamePaused GameplayScript's clock stands still; static, so Start clears it
/// after a reload.
/// </summary>
public class PauseMenuScript : MonoBehaviour {
	public static bool isGamePaused;
	public GameObject pauseMenu;

	void Start () {
		isGamePaused = false;
	}

	public void PauseButtonClicked () {
		isGamePaused = true;
		pauseMenu.SetActive (true);
		Time.timeScale = 0;
	}

	public void ResumeButtonClicked () {
		isGamePaused = false;
		pauseMenu.SetActive (false);
		Time.timeScale = 1;
	}
}
