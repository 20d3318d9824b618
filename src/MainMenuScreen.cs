/*
 * Drives the main menu scene. Awake loads saved preferences, initializes game services, shows the
 * banner ad and registers with the app rater, and Start then registers for purchase callbacks.
 * Menu buttons vibrate and load another scene, while the three share buttons build an escaped
 * query string for a web share page and open it in the browser. Purchase callbacks only show an OK
 * dialog, and a successful purchase also hides the banner ad.
 */
using UnityEngine;

/// <summary>
/// Both listener interfaces are implemented explicitly, so their callbacks can be reached only
/// through an interface reference, such as the one passed to Init.
/// </summary>
public class MainMenuScreen : GenericScreen, OpenIABManager.OpenIABManagerListener, AppRater.AppRaterListener
{
	/// <summary>
	/// This dialog is activated by the app rater callback and deactivated again by both the Yes and
	/// No handlers.
	/// </summary>
	public Transform appRaterDialog;
	
	//OpenIABManager Listener
	void OpenIABManager.OpenIABManagerListener.OnPurchaseSuccess(string sku){
		// The sku is not inspected, so every successful purchase hides the banner, whatever was
		// bought.
		ShowOKDialog ("Purchase Success", "Thank you for purchase! \n Enjoy the game.");
		AdManager.HideBannerAd();
	}
	void OpenIABManager.OpenIABManagerListener.OnPurchaseFailure(string error){
		ShowOKDialog ("Purchase Failure", "Error completing transaction! \n Try again later.");
	}
	void OpenIABManager.OpenIABManagerListener.OnInitFailed(string error){
		ShowOKDialog ("Service Failed", "Error initializing IAP service. \n Try again later.");
	}

	//AppRater Listener
	void AppRater.AppRaterListener.DisplayAppRaterDialog(){
		appRaterDialog.gameObject.SetActive(true);
	}
	
	//Awake is always called before any Start functions
	void Awake()
	{
		// These calls sit in Awake, so they run before any Start in the scene, including this
		// class's Start below.
		PrefManager.LoadUserPrefs ();
		GameServicesManager.Init ();
		AdManager.DisplayBannerAd ();
		AppRater.Init (this);
	} //end of Awake()

	void Start(){
		// Registration with the purchase manager happens in Start, after the Awake setup above has
		// finished.
		OpenIABManager.Init (this);
	}

	public void SettingsButtonPressed ()
	{
		VibrateManager.Vibrate ();
		// The scene is loaded directly through Application.LoadLevel, while Play and Unlock go
		// through LevelManager.Load.
		Application.LoadLevel ("SettingsMenu");
	} //end of SettingsButtonPressed()
	
	public void HelpButtonPressed (){
		VibrateManager.Vibrate ();
		Application.LoadLevel ("HelpMenu");
	} //end of HelpButtonPressed()
	
	public void PlayButtonPressed ()
	{
		VibrateManager.Vibrate ();
		LevelManager.Load ("PlayMenu");
	} //end of PlayButtonPressed()

	public void UnlockButtonPressed(){
		VibrateManager.Vibrate ();
		// The static field tells UnlockScreen's back button to return here rather than to the play
		// menu.
		UnlockScreen.comingFromScreen = UnlockScreen.MAIN_MENU_SCREEN;
		LevelManager.Load("UnlockMenu");
	}//end of UnlockButtonPressed()

	public void ScoresButtonPressed() {
		VibrateManager.Vibrate ();
		Application.LoadLevel ("ScoresMenu");
	}
	
	public void MoreButtonPressed ()
	{
		VibrateManager.Vibrate ();
		Application.LoadLevel("MoreMenu");
	} // end of MoreButtonPressed()

	public void AppRaterYesPressed(){
		appRaterDialog.gameObject.SetActive(false);
		// The app is reported as rated before the store page is opened, whether or not the user
		// rates it there.
		AppRater.AppRatedByUser ();
		string url = Constants.GetMobileDSURL ();
		Application.OpenURL (url);
	} //end of AppRaterYesPressed()

	public void AppRaterNoPressed(){
		appRaterDialog.gameObject.SetActive(false);
	} //end of AppRaterNoPressed()

	//FaceBook share button pressed  
	public void FBButtonPressed (){
		string appId = "YOUR_FACEBOOK_APP_ID";
		string link = Constants.GetNonMobileDSURL ();
		// Every value is escaped before it goes into the query string, so spaces, '&' or '?' in a
		// value cannot split or end a parameter.
		string linkEncoded = WWW.EscapeURL (link);
		string pictureLink = "http://www.example-studio.example/wp-content/uploads/2015/01/final_icon512.png";
		string pictureLinkEncoded = WWW.EscapeURL (pictureLink);
		string name = "Dragon Slayer: Reign of Fire";
		string nameEncoded = WWW.EscapeURL (name);
		string caption = "Check out this awesome 3D game that I am playing";
		string captionEncoded = WWW.EscapeURL (caption);
		string description = "Do you love dragons? Wanna kill some? Lets begin...Engage in fierce battles with dragons and defeat them to reclaim your lost glory!";
		string descriptionEncoded = WWW.EscapeURL (description);

		// The escaped values are joined into one share URL, and only the redirect target is
		// appended unescaped.
		string fburl = "https://www.facebook.com/dialog/share?app_id="
			+ appId + "&href=" + linkEncoded + "&picture=" + pictureLinkEncoded
				+ "&name=" + nameEncoded + "&caption=" + captionEncoded
				+ "&description=" + descriptionEncoded + "&redirect_uri=http://www.example-studio.example/dragon-slayer";

		Application.OpenURL (fburl);
	} //end of FBButtonPressed()
	
	//Twitter share button pressed
	public void TwitterButtonPressed (){
		string twttext = "Check out this awesome 3D game #DragonSlayer #ReignOfFire #IDRTG #indiedev #indiegame #gamedev";
		string twttextEncoded = WWW.EscapeURL (twttext);
		
		string twturl = Constants.GetNonMobileDSURL ();
		string twturlEncoded = WWW.EscapeURL (twturl);
		
		string twtrelated = "zenderen";
		// Even plain values go through EscapeURL, so every parameter is encoded the same way.
		string twtrelatedEncoded = WWW.EscapeURL (twtrelated);
		
		string twtlang = "en";
		string twtlangEncoded = WWW.EscapeURL (twtlang);
		
		// The link is opened as a URL, not HTML, so the parameters are joined with a bare "&".
		string twitterurl = "http://twitter.com/intent/tweet?text="
			+ twttextEncoded + "&url=" + twturlEncoded + "&related="
				+ twtrelatedEncoded + "&lang=" + twtlangEncoded;
		
		Application.OpenURL (twitterurl);
	} //end of TwitterButtonPressed()
	
	//Google Plus button presse
	public void GooglePlusButtonPressed (){
		string gurl = Constants.GetNonMobileDSURL ();
		string gurlEncoded = WWW.EscapeURL (gurl);
		
		// The Google Plus share page takes just the escaped game link as its url parameter.
		string googleplusurl = "https://plus.google.com/share?url="
			+ gurlEncoded;
		
		Application.OpenURL (googleplusurl);
	} //end of GooglePlusButtonPressed()
} //end of MainMenuScreen
