using UnityEngine;

/// <summary>
/// Screen of store links to other titles; each button vibrates, then opens a fixed Play Store page.
/// </summary>
public class MoreScreen : GenericScreen
{
	//BackButton pressed handler method. Returns to "MainMenu"
	public void BackButtonPressed()
	{
		//vibrate phone
		VibrateManager.Vibrate();
		//Load the main menu level (i.e. scene)
		LevelManager.Load("MainMenu");
	} //end of BackButtonPressed() method

	public void BoTButtonPressed(){
		VibrateManager.Vibrate ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.zenderen.battletank.android");
	} //end of BoTButtonPressed()

	public void FfGButtonPressed(){
		VibrateManager.Vibrate ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.zenderen.fightforglory");
	} //end of FfGButton()

	public void TTButtonPressed(){
		VibrateManager.Vibrate ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.zenderen.templetreasure");
	} //end of TTButtonPressed()

	public void FCButtonPressed(){
		VibrateManager.Vibrate ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.zenderen.coininhole2d.android");
	} //end of FCButtonPressed()
} //end of MoreScreen
