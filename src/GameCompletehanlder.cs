/*
 * Backs the level-complete dialog. In Start it adds the win reward for CurrentLevel to UserCash
 * and shows that amount. The reward is added every time Start runs. The buttons restore time
 * scale, which GameplayScript.ShowGameComplete set to 0, and then go home, advance CurrentLevel
 * and reload, or replay the same level.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCompletehanlder : MonoBehaviour
{
	public Text userCashText;
	public int[] levelWinPrice;
		// Use this for initialization
		void Start ()
		{
			GetLevelWinPrice();
				
		}
		
		// Update is called once per frame
		void Update ()
		{
			
		}

		public void Home ()
		{
				// Time scale carries across scene loads, so it must be reset before leaving.
				Time.timeScale = 1;
				Application.LoadLevel ("MainMenu");
		}

		public void Next ()
		{
				Time.timeScale = 1;
				// Example: CurrentLevel 3 becomes 4 and the scene reloads, and it reads the new
				// value. From 10 it becomes 11 and the main menu loads, with 11 left stored.
				int level = PlayerPrefs.GetInt ("CurrentLevel");
				level = level + 1;
				PlayerPrefs.SetInt ("CurrentLevel", level);
				// Level 10 is the last one.
				if (level > 10) {
						Application.LoadLevel ("MainMenu");
				} else {
						Application.LoadLevel (Application.loadedLevel);
				}
		}

		public void restart ()
		{
				Application.LoadLevel (Application.loadedLevel);
				Time.timeScale = 1;
		}
		private void GetLevelWinPrice(){
			// Every level plays in scene Level1, so CurrentLevel 1 to 10 picks levelWinPrice
			// indices 0 to 9; levelWinPrice needs at least ten entries. Any other level pays nothing.
			string currentLevelName = "Level" + PlayerPrefs.GetInt ("CurrentLevel");
			// The chain matches CurrentLevel n to levelWinPrice[n - 1].
			if (currentLevelName == "Level1") {
				// Example: with UserCash 500 and levelWinPrice[0] = 300, the text shows 300 and
				// UserCash becomes 800.
				userCashText.text=string.Empty+levelWinPrice[0];
				int previousCash=PlayerPrefs.GetInt("UserCash");
				previousCash=previousCash+levelWinPrice[0];
				PlayerPrefs.SetInt("UserCash",previousCash);
			}
			else if (currentLevelName == "Level2") {
				userCashText.text=string.Empty+levelWinPrice[1];
				int previousCash=PlayerPrefs.GetInt("UserCash");
				previousCash=previousCash+levelWinPrice[1];
				PlayerPrefs.SetInt("UserCash",previousCash);
			}
			else if (currentLevelName == "Level3") {
				userCashText.text=string.Empty+levelWinPrice[2];
				int previousCash=PlayerPrefs.GetInt("UserCash");
				previousCash=previousCash+levelWinPrice[2];
				PlayerPrefs.SetInt("UserCash",previousCash);
			}
			else if (currentLevelName == "Level4") {
				userCashText.text=string.Empty+levelWinPrice[3];
				int previousCash=PlayerPrefs.GetInt("UserCash");
				previousCash=previousCash+levelWinPrice[3];
				PlayerPrefs.SetInt("UserCash",previousCash);
			}
			else if (currentLevelName == "Level5") {
				userCashText.text=string.Empty+levelWinPrice[4];
				int previousCash=PlayerPrefs.GetInt("UserCash");
				previousCash=previousCash+levelWinPrice[4];
				PlayerPrefs.SetInt("UserCash",previousCash);
			}
			else if (currentLevelName == "Level6") {
				userCashText.text=string.Empty+levelWinPrice[5];
				int previousCash=PlayerPrefs.GetInt("UserCash");
				previousCash=previousCash+levelWinPrice[5];
				PlayerPrefs.SetInt("UserCash",previousCash);
			}
			else if (currentLevelName == "Level7") {
				userCashText.text=string.Empty+levelWinPrice[6];
				int previousCash=PlayerPrefs.GetInt("UserCash");
				previousCash=previousCash+levelWinPrice[6];
				PlayerPrefs.SetInt("UserCash",previousCash);
			}
			else if (currentLevelName == "Level8") {
				userCashText.text=string.Empty+levelWinPrice[7];
				int previousCash=PlayerPrefs.GetInt("UserCash");
				previousCash=previousCash+levelWinPrice[7];
				PlayerPrefs.SetInt("UserCash",previousCash);
			}
			else if (currentLevelName == "Level9") {
				userCashText.text=string.Empty+levelWinPrice[8];
				int previousCash=PlayerPrefs.GetInt("UserCash");
				previousCash=previousCash+levelWinPrice[8];
				PlayerPrefs.SetInt("UserCash",previousCash);
			}
			else if (currentLevelName == "Level10") {
				userCashText.text=string.Empty+levelWinPrice[9];
				int previousCash=PlayerPrefs.GetInt("UserCash");
				previousCash=previousCash+levelWinPrice[9];
				PlayerPrefs.SetInt("UserCash",previousCash);
			}
			
		}
}
