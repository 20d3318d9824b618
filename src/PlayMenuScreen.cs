using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chapter selection; chapters past the player's current chapter are greyed out, and the controls
/// help image shows once.
/// </summary>
public class PlayMenuScreen : GenericScreen
{
	public Transform chapter1Button;
	public Transform chapter2Button;
	public Transform chapter3Button;
	public Transform chapter4Button;
	public Image controlsImage;
	
	void Awake()
	{
		PlayerProfile playerProfile = ProfileManager.GetPlayerProfile ();
		//make the buttons of the chapters beyond the player's current chapter non-interactable
		bool chap2Avail = true;
		bool chap3Avail = true;
		bool chap4Avail = true;
		Button button;

		// Any chapter value other than 1, 2 or 3 leaves all four buttons usable; chapter 1 is
		// never disabled.
		if (playerProfile.GetCurrentChapter () == 1) {
			chap2Avail = chap3Avail = chap4Avail = false;
		} else if (playerProfile.GetCurrentChapter () == 2) {
			chap3Avail = chap4Avail = false;
		} else if (playerProfile.GetCurrentChapter () == 3) {
			chap4Avail = false;
		}
		if (!chap2Avail) {
			button = chapter2Button.GetComponent<Button> ();
			button.interactable = false;
		}
		if (!chap3Avail) {
			button = chapter3Button.GetComponent<Button> ();
			button.interactable = false;
		}
		if (!chap4Avail) {
			button = chapter4Button.GetComponent<Button> ();
			button.interactable = false;
		}

		// The first-time flag is cleared and saved straight away, so the controls image shows only
		// on the first visit, even if the player leaves at once.
		if (playerProfile.GetFirstTimeUse()) {
			controlsImage.gameObject.SetActive (true);
			playerProfile.SetFirstTimeUse (false);
			ProfileManager.SetPlayerProfile (playerProfile);
			ProfileManager.SavePlayerProfile ();
		}
	} //end of Awake()

	//BackButton pressed handler method. Returns to "MainMenu"
	public void BackButtonPressed()
	{
		//vibrate phone
		VibrateManager.Vibrate();
		//Load the main menu level (i.e. scene)
		LevelManager.Load("MainMenu");
	} //end of BackButtonPressed() method

	public void UnlockButtonPressed(){
		VibrateManager.Vibrate ();
		UnlockScreen.comingFromScreen = UnlockScreen.PLAY_MENU_SCREEN;
		LevelManager.Load("UnlockMenu");
	}//end of UnlockButtonPressed()

	public void Chapter1Pressed(){
		VibrateManager.Vibrate ();
		// The chapter number is stored in a static before loading, because the game over screen in
		// the next scene reads it from there.
		AdManager.DisplayFullscreenAd ();
		GameOverScreen.currentChapter = 1;
		LevelManager.Load ("DeathArena");
	} //end of Chapter1Pressed()

	public void Chapter2Pressed(){
		VibrateManager.Vibrate ();
		AdManager.DisplayFullscreenAd ();
		GameOverScreen.currentChapter = 2;
		LevelManager.Load ("DragonBoss");
	} //end of Chapter2Pressed()

	public void Chapter3Pressed(){
		VibrateManager.Vibrate ();
		AdManager.DisplayFullscreenAd ();
		GameOverScreen.currentChapter = 3;
		DragonoidHealth.totalNumOfDeadDragonoids = 0;
		LevelManager.Load ("DragonoidArmy");
	} //end of Chapter3Pressed()

	public void Chapter4Pressed(){
		VibrateManager.Vibrate ();
		AdManager.DisplayFullscreenAd ();
		GameOverScreen.currentChapter = 4;
		RedDragonHealth.totalNumOfDeadRedDragons = 0;
		LevelManager.Load ("RedSky");
	} //end of Chapter4Pressed()

	public void ControlsImagePressed(){
		VibrateManager.Vibrate ();
		controlsImage.gameObject.SetActive (false);
	}
} //end of PlayMenuScreen
