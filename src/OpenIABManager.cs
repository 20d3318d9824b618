using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In-app purchases: starts the billing service for the screen that listens, and grants a paid
/// product in the player's profile before that screen is told.
/// </summary>
public static class OpenIABManager
{
	public interface OpenIABManagerListener
	{
		void OnPurchaseSuccess(string sku);
		void OnPurchaseFailure(string error);
		void OnInitFailed(string error);
	}

	private static OpenIABManagerListener listener;

	public static void Init(OpenIABManagerListener screen)
	{
		listener = screen;
		string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		BillingService.Init (publicKey, OnInitFailed);
	} //end of Init()

	public static void PurchaseProduct(string sku)
	{
		BillingService.Purchase (sku, OnPurchaseSucceeded, OnPurchaseFailed);
	} //end of PurchaseProduct()

	private static void OnInitFailed(string error)
	{
		listener.OnInitFailed (error);
	}

	private static void OnPurchaseFailed(string error)
	{
		listener.OnPurchaseFailure (error);
	}

	private static void OnPurchaseSucceeded(string sku)
	{
		// Combo packs grant each of their weapons; the mega pack grants all four.
		Dictionary<string, int> weapons = ProfileManager.GetPlayerProfile ().GetWeapons ();
		if (sku == "sku_lethal_spear" || sku == "sku_combo_saver1" || sku == "sku_mega_saver") {
			weapons ["Spear"] = 1;
		}
		if (sku == "sku_arcane_bow" || sku == "sku_combo_saver1" || sku == "sku_mega_saver") {
			weapons ["ArcaneBow"] = 1;
		}
		if (sku == "sku_celestial_shield" || sku == "sku_combo_saver2" || sku == "sku_mega_saver") {
			weapons ["CelesteShield"] = 1;
		}
		if (sku == "sku_dual_crossbow" || sku == "sku_combo_saver2" || sku == "sku_mega_saver") {
			weapons ["DualCrossBow"] = 1;
		}
		if (sku == "sku_unlimited_arcane_arrows") {
			weapons ["ArcaneArrows"] = 1;
		}
		ProfileManager.SavePlayerProfile ();
		listener.OnPurchaseSuccess (sku);
	} //end of OnPurchaseSucceeded()
} //end of OpenIABManager
