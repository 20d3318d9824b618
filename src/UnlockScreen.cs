using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the in-app purchase screen, which has a weapons tab and a combos tab, each showing one
/// detail panel at a time. Each unlock button reads the owned weapons from the player profile, then
/// either shows an explanatory dialog or starts a purchase with a fixed SKU through OpenIABManager.
/// The static comingFromScreen field is set by the calling screen before this scene loads, and the
/// Back button uses it to choose the scene to return to. Awake opens the weapons tab with the spear
/// panel shown, and Start registers the screen for purchase callbacks.
/// </summary>
public class UnlockScreen : GenericScreen, OpenIABManager.OpenIABManagerListener
{
	public const int MAIN_MENU_SCREEN = 1;
	public const int PLAY_MENU_SCREEN = 2;

	/// <summary>
	/// Being static, the value survives scene loads; if no caller sets it, Back returns to the main
	/// menu.
	/// </summary>
	public static int comingFromScreen = MAIN_MENU_SCREEN;

	public RectTransform spearPanel;
	public RectTransform arcaneBowPanel;
	public RectTransform celestialShieldPanel;
	public RectTransform dualCrossBowPanel;

	public RectTransform arrowsPanel;
	public RectTransform combo1Panel;
	public RectTransform combo2Panel;
	public RectTransform combo3Panel;

	public RectTransform weaponsFrame;
	public RectTransform combosFrame;

	public Button weaponsButton;
	public Button combosButton;

	/// <summary>
	/// The selected tab button is tinted dark red and the other tab grey.
	/// </summary>
	Color nonSelectedColor = new Color (0.3f, 0.3f, 0.3f);
	Color selectedColor = new Color (0.64f, 0, 0);

	//OpenIABManager Implementation
	void OpenIABManager.OpenIABManagerListener.OnPurchaseSuccess(string sku){
		ShowOKDialog ("Purchase Success", "Thank you for purchase! \n Enjoy the game.");
		// The sku is not inspected, so every successful purchase hides the banner ad.
		AdManager.HideBannerAd();
	}
	void OpenIABManager.OpenIABManagerListener.OnPurchaseFailure(string error){
		ShowOKDialog ("Purchase Failure", "Error completing transaction! \n Try again later.");
	}
	void OpenIABManager.OpenIABManagerListener.OnInitFailed(string error){
		ShowOKDialog ("Service Failed", "Error initializing IAP service. \n Try again later.");
	}
	
	//Awake is always called before any Start functions
	void Awake()
	{
		spearPanel.gameObject.SetActive (true);
		// WeaponsButtonPressed calls Vibrate, so opening this screen vibrates the device.
		UpdateNumOfWeaponsUnlocked();
		WeaponsButtonPressed ();
	} //end of Awake() method

	void Start(){
		OpenIABManager.Init (this);
	}//end of Start()

	private void SetWeaponsButtonColor(Color color){
		ColorBlock colors = weaponsButton.colors;		
		// Button.colors returns a ColorBlock struct, which is a copy, so the edited copy must be
		// assigned back to the button for the new color to apply.
		colors.normalColor = new Color (color.r, color.g, color.b, 255);
		weaponsButton.colors = colors;
	} //end of SetWeaponsButtonColor()

	private void SetCombosButtonColor(Color color){
		ColorBlock colors = combosButton.colors;		
		colors.normalColor = new Color (color.r, color.g, color.b, 255);
		combosButton.colors = colors;
	} //end of SetCombosButtonColor(Color color)

	void OnDestroy(){
	}//end of OnDestroy()

	/// <summary>
	/// The count is cached here by UpdateNumOfWeaponsUnlocked and read by UnlockMegaSaverClicked
	/// right after it is refreshed.
	/// </summary>
	private int numOfWeaponsUnlocked;
	/// <summary>
	/// The count of the four weapons whose profile value is 1 is recomputed from scratch each time.
	/// For example, owning Spear and DualCrossBow gives 2. Each key must exist in the dictionary,
	/// or the indexer throws.
	/// </summary>
	private void UpdateNumOfWeaponsUnlocked(){
		numOfWeaponsUnlocked = 0;
		Dictionary<string, int> playerWeapons = ProfileManager.GetPlayerProfile ().GetWeapons ();
		if (playerWeapons ["Spear"] == 1) {
			numOfWeaponsUnlocked++;
		}
		if (playerWeapons ["ArcaneBow"] == 1) {
			numOfWeaponsUnlocked++;
		}
		if (playerWeapons ["CelesteShield"] == 1) {
			numOfWeaponsUnlocked++;
		}
		if (playerWeapons ["DualCrossBow"] == 1) {
			numOfWeaponsUnlocked++;
		}
	} //end of UpdateNumOfWeaponsUnlocked()

	/// <summary>
	/// The four weapon handlers each activate their own panel and deactivate the other three, so
	/// exactly one weapon panel is visible.
	/// </summary>
	public void LethalSpearClicked(){
		VibrateManager.Vibrate ();
		spearPanel.gameObject.SetActive (true);
		arcaneBowPanel.gameObject.SetActive (false);
		celestialShieldPanel.gameObject.SetActive (false);
		dualCrossBowPanel.gameObject.SetActive (false);
	} //end of LethalSpearClicked()

	public void ArcaneBowClicked(){
		VibrateManager.Vibrate ();
		spearPanel.gameObject.SetActive (false);
		arcaneBowPanel.gameObject.SetActive (true);
		celestialShieldPanel.gameObject.SetActive (false);
		dualCrossBowPanel.gameObject.SetActive (false);
	} //end of ArcaneBowClicked()

	public void CelestialShieldClicked(){
		VibrateManager.Vibrate ();
		spearPanel.gameObject.SetActive (false);
		arcaneBowPanel.gameObject.SetActive (false);
		celestialShieldPanel.gameObject.SetActive (true);
		dualCrossBowPanel.gameObject.SetActive (false);
	} //end of CelestialShieldClicked()

	public void DualCrossBowClicked(){
		VibrateManager.Vibrate ();
		spearPanel.gameObject.SetActive (false);
		arcaneBowPanel.gameObject.SetActive (false);
		celestialShieldPanel.gameObject.SetActive (false);
		dualCrossBowPanel.gameObject.SetActive (true);
	} //end of DualCrossBowClicked()

	/// <summary>
	/// The four combo handlers work the same way for the arrows panel and the three combo panels.
	/// </summary>
	public void ArrowsClicked(){
		VibrateManager.Vibrate ();
		arrowsPanel.gameObject.SetActive (true);
		combo1Panel.gameObject.SetActive (false);
		combo2Panel.gameObject.SetActive (false);
		combo3Panel.gameObject.SetActive (false);
	} //end of ArrowsClicked()

	public void ComboSaver1Clicked(){
		VibrateManager.Vibrate ();
		arrowsPanel.gameObject.SetActive (false);
		combo1Panel.gameObject.SetActive (true);
		combo2Panel.gameObject.SetActive (false);
		combo3Panel.gameObject.SetActive (false);
	} //end of ComboSaver1Clicked()

	public void ComboSaver2Clicked(){
		VibrateManager.Vibrate ();
		arrowsPanel.gameObject.SetActive (false);
		combo1Panel.gameObject.SetActive (false);
		combo2Panel.gameObject.SetActive (true);
		combo3Panel.gameObject.SetActive (false);
	} //end of ComboSaver2Clicked()

	public void MegaSaverClicked(){
		VibrateManager.Vibrate ();
		arrowsPanel.gameObject.SetActive (false);
		combo1Panel.gameObject.SetActive (false);
		combo2Panel.gameObject.SetActive (false);
		combo3Panel.gameObject.SetActive (true);
		UpdateNumOfWeaponsUnlocked ();
	} //end of MegaSaverClicked()

	public void UnlockLethalSpearClicked(){
		VibrateManager.Vibrate ();
		Dictionary<string, int> playerWeapons = ProfileManager.GetPlayerProfile ().GetWeapons ();
		// A weapon that is already owned gets a dialog instead of a second purchase.
		if (playerWeapons ["Spear"] == 1) {
			ShowOKDialog ("Item Already Owned", "You already own this item. \n Try unlocking a different one.");
		} else {
			OpenIABManager.PurchaseProduct ("sku_lethal_spear");
		}
	} //end of UnlockLethalSpearClicked()

	public void UnlockArcaneBowClicked(){
		VibrateManager.Vibrate ();
		Dictionary<string, int> playerWeapons = ProfileManager.GetPlayerProfile ().GetWeapons ();
		if (playerWeapons ["ArcaneBow"] == 1) {
			ShowOKDialog ("Item Already Owned", "You already own this item. \n Try unlocking a different one.");
		} else {
			OpenIABManager.PurchaseProduct ("sku_arcane_bow");
		}
	} //end of UnlockArcaneBowClicked()
	
	public void UnlockCelestialShieldClicked(){
		VibrateManager.Vibrate ();
		Dictionary<string, int> playerWeapons = ProfileManager.GetPlayerProfile ().GetWeapons ();
		if (playerWeapons ["CelesteShield"] == 1) {
			ShowOKDialog ("Item Already Owned", "You already own this item. \n Try unlocking a different one.");
		} else {
			OpenIABManager.PurchaseProduct ("sku_celestial_shield");
		}
	} //end of UnlockCelestialShieldClicked()
	
	public void UnlockDualCrossBowClicked(){
		VibrateManager.Vibrate ();
		Dictionary<string, int> playerWeapons = ProfileManager.GetPlayerProfile ().GetWeapons ();
		if (playerWeapons ["DualCrossBow"] == 1) {
			ShowOKDialog ("Item Already Owned", "You already own this item. \n Try unlocking a different one.");
		} else {
			OpenIABManager.PurchaseProduct ("sku_dual_crossbow");
		}
	} //end of UnlockDualCrossBowClicked()
	
	public void UnlockArrowsClicked(){
		VibrateManager.Vibrate ();
		Dictionary<string, int> playerWeapons = ProfileManager.GetPlayerProfile ().GetWeapons ();
		// Unlimited arrows can be bought only after the arcane bow is owned.
		if (playerWeapons ["ArcaneBow"] != 1) {
			ShowOKDialog ("Arcane Bow Not Owned", "Unlock Arcane Bow first and try again.");
		} else {
			OpenIABManager.PurchaseProduct ("sku_unlimited_arcane_arrows");
		}
	} //end of UnlockArrowsClicked()
	
	public void UnlockComboSaver1Clicked(){
		VibrateManager.Vibrate ();
		Dictionary<string, int> playerWeapons = ProfileManager.GetPlayerProfile ().GetWeapons ();
		// A combo is refused if either of its two weapons is already owned, so a player who owns
		// only ArcaneBow cannot buy combo saver 1.
		if (playerWeapons ["Spear"] == 1 || playerWeapons ["ArcaneBow"] == 1) {
			ShowOKDialog ("Combo Item Already Owned", "Atleast one of the combo items owned. \n Try unlocking a different one.");
		} else {
			OpenIABManager.PurchaseProduct ("sku_combo_saver1");
		}
	} //end of UnlockComboSaver1Clicked()
	
	public void UnlockComboSaver2Clicked(){
		VibrateManager.Vibrate ();
		Dictionary<string, int> playerWeapons = ProfileManager.GetPlayerProfile ().GetWeapons ();
		if (playerWeapons ["CelesteShield"] == 1 || playerWeapons ["DualCrossBow"] == 1) {
			ShowOKDialog ("Combo Item Already Owned", "Atleast one of the combo items owned. \n Try unlocking a different one.");
		} else {
			OpenIABManager.PurchaseProduct ("sku_combo_saver2");
		}
	} //end of UnlockComboSaver2Clicked()
	
	public void UnlockMegaSaverClicked(){
		VibrateManager.Vibrate ();
		UpdateNumOfWeaponsUnlocked ();
		// The mega saver is offered only when at most one of the four weapons is owned. With 0 or
		// 1 owned the purchase starts; with 2 it is refused.
		if (numOfWeaponsUnlocked > 1) {
			ShowOKDialog ("Combo Item Already Owned", "More than one of the combo items owned. \n Try unlocking a different one.");
		} else {
			OpenIABManager.PurchaseProduct ("sku_mega_saver");
		}
	} //end of UnlockMegaSaverClicked()

	//Back button handler
	public void BackButtonClicked(){
		VibrateManager.Vibrate ();
		// Any value other than the two screen constants leaves the player on this screen.
		if (comingFromScreen == MAIN_MENU_SCREEN) {
			LevelManager.Load ("MainMenu");
		} else if (comingFromScreen == PLAY_MENU_SCREEN) {
			Application.LoadLevel ("PlayMenu");
		}
	} //end of BackButtonClicked()

	/// <summary>
	/// Switching to the weapons tab hides the combo panels and then shows the spear panel. Because
	/// LethalSpearClicked also calls Vibrate, one press vibrates twice.
	/// </summary>
	public void WeaponsButtonPressed(){
		VibrateManager.Vibrate ();
		SetWeaponsButtonColor (selectedColor);
		SetCombosButtonColor (nonSelectedColor);
		weaponsFrame.gameObject.SetActive (true);
		combosFrame.gameObject.SetActive (false);
		
		arrowsPanel.gameObject.SetActive (false);
		combo1Panel.gameObject.SetActive (false);
		combo2Panel.gameObject.SetActive (false);
		combo3Panel.gameObject.SetActive (false);

		LethalSpearClicked ();
	}

	/// <summary>
	/// Switching to the combos tab ends by calling ArrowsClicked, so the arrows panel is shown
	/// first and the device again vibrates twice.
	/// </summary>
	public void CombosButtonPressed(){
		VibrateManager.Vibrate ();
		SetWeaponsButtonColor (nonSelectedColor);
		SetCombosButtonColor (selectedColor);
		weaponsFrame.gameObject.SetActive (false);
		combosFrame.gameObject.SetActive (true);
		
		arcaneBowPanel.gameObject.SetActive (false);
		celestialShieldPanel.gameObject.SetActive (false);
		dualCrossBowPanel.gameObject.SetActive (false);
		
		ArrowsClicked();
	}
} //end of UnlockScreen class
