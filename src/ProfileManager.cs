/*
 * Keeps a single PlayerProfile in memory, built from PlayerPrefs on the first GetPlayerProfile
 * call and written back by SavePlayerProfile. Each table entry is stored under its own key, with
 * "_STATUS" appended for the two status tables, so "DEMOLISHER" and "DEMOLISHER_STATUS" are
 * separate ints. An entry that is missing from PlayerPrefs reads as 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the one player profile, read from PlayerPrefs on first use; a new player starts on chapter 1
/// with ads and nothing earned.
/// </summary>
public static class ProfileManager
{
	private static PlayerProfile playerProfile;

	public static PlayerProfile GetPlayerProfile()
	{
		// Null until the first call, or after SetPlayerProfile(null). The defaults give a new
		// player chapter 1, first use and ads on, and no pending score.
		if (playerProfile == null) {
			playerProfile = new PlayerProfile (PlayerPrefs.GetInt ("CurrentChapter", 1),
				PlayerPrefs.GetInt ("FirstTimeUse", 1) == 1,
				PlayerPrefs.GetInt ("ShowAds", 1) == 1,
				PlayerPrefs.GetInt ("NewScoreOrAchievement", 0) == 1);
			// LoadDictionary fills only the keys the profile already holds, so the fixed key lists
			// decide what is read and stored keys outside them are ignored.
			LoadDictionary (playerProfile.GetAchievements (), "");
			LoadDictionary (playerProfile.GetAchievementsStatus (), "_STATUS");
			LoadDictionary (playerProfile.GetScores (), "");
			LoadDictionary (playerProfile.GetScoresStatus (), "_STATUS");
			LoadDictionary (playerProfile.GetWeapons (), "");
		}
		return playerProfile;
	} //end of GetPlayerProfile()

	/// <summary>
	/// Replaces the cached profile without saving it.
	/// </summary>
	public static void SetPlayerProfile(PlayerProfile profile)
	{
		playerProfile = profile;
	}

	/// <summary>
	/// Needs a cached profile, so GetPlayerProfile or SetPlayerProfile must run first.
	/// </summary>
	public static void SavePlayerProfile()
	{
		PlayerPrefs.SetInt ("CurrentChapter", playerProfile.GetCurrentChapter ());
		PlayerPrefs.SetInt ("FirstTimeUse", playerProfile.GetFirstTimeUse () ? 1 : 0);
		PlayerPrefs.SetInt ("ShowAds", playerProfile.GetShowAds () ? 1 : 0);
		PlayerPrefs.SetInt ("NewScoreOrAchievement", playerProfile.GetNewScoreOrAchievement () ? 1 : 0);
		SaveDictionary (playerProfile.GetAchievements (), "");
		SaveDictionary (playerProfile.GetAchievementsStatus (), "_STATUS");
		SaveDictionary (playerProfile.GetScores (), "");
		SaveDictionary (playerProfile.GetScoresStatus (), "_STATUS");
		SaveDictionary (playerProfile.GetWeapons (), "");
		PlayerPrefs.Save ();
	} //end of SavePlayerProfile()

	private static void LoadDictionary(Dictionary<string, int> dictionary, string suffix)
	{
		// The keys are copied to a list first, so the loop never writes into the collection it is
		// enumerating.
		foreach (string key in new List<string> (dictionary.Keys)) {
			dictionary [key] = PlayerPrefs.GetInt (key + suffix, 0);
		}
	}

	private static void SaveDictionary(Dictionary<string, int> dictionary, string suffix)
	{
		foreach (KeyValuePair<string, int> entry in dictionary) {
			// Only stages the values; SavePlayerProfile calls PlayerPrefs.Save once, after every
			// table.
			PlayerPrefs.SetInt (entry.Key + suffix, entry.Value);
		}
	}
} //end of ProfileManager
