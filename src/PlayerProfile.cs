/*
 * Keeps a player's progress in memory: four flags from the constructor, and five name-to-int
 * tables whose keys are fixed by the three key lists. Each table starts with every key at 0. The
 * getters return the live dictionaries, so callers such as purchase handling change them in place
 * and then save through ProfileManager.
 */
using System.Collections.Generic;

/// <summary>
/// The player's progress: chapter, first visit, ads, and the achievements, chapter best scores and
/// weapons with a status flag (1 = sent to the server) for each achievement and score.
/// </summary>
public class PlayerProfile
{
	/// <summary>
	/// Each list becomes a table with exactly these keys, and each achievement or score table
	/// shares its keys with its status table.
	/// </summary>
	private static readonly string[] ACHIEVEMENTS = { "RISINGBARBARIAN", "DEMOLISHER", "FLYINGDEATH", "RUTHLESSWARRIOR", "DRAGONSLAYER" };
	private static readonly string[] SCORES = { "CHAPTER1HIGHESTSCORE", "CHAPTER2HIGHESTSCORE", "CHAPTER3HIGHESTSCORE", "CHAPTER4HIGHESTSCORE" };
	private static readonly string[] WEAPONS = { "Spear", "ArcaneBow", "CelesteShield", "DualCrossBow", "ArcaneArrows" };

	private int currentChapter;
	private bool firstTimeUse;
	private bool showAds;
	private bool newScoreOrAchievement;
	/// <summary>
	/// These run before the constructor body, so every new profile has all its keys present at 0.
	/// </summary>
	private Dictionary<string, int> achievements = NewDictionary (ACHIEVEMENTS);
	private Dictionary<string, int> achievementsStatus = NewDictionary (ACHIEVEMENTS);
	private Dictionary<string, int> scores = NewDictionary (SCORES);
	private Dictionary<string, int> scoresStatus = NewDictionary (SCORES);
	private Dictionary<string, int> weapons = NewDictionary (WEAPONS);

	public PlayerProfile(int currentChapter, bool firstTimeUse, bool showAds, bool newScoreOrAchievement)
	{
		this.currentChapter = currentChapter;
		this.firstTimeUse = firstTimeUse;
		this.showAds = showAds;
		this.newScoreOrAchievement = newScoreOrAchievement;
	}

	/// <summary>
	/// A duplicate key is simply set to 0 again, and an empty list gives an empty table.
	/// </summary>
	private static Dictionary<string, int> NewDictionary(string[] keys)
	{
		Dictionary<string, int> dictionary = new Dictionary<string, int> ();
		foreach (string key in keys) {
			dictionary [key] = 0;
		}
		return dictionary;
	}

	public int GetCurrentChapter() { return currentChapter; }
	public bool GetShowAds() { return showAds; }
	public bool GetNewScoreOrAchievement() { return newScoreOrAchievement; }
	public bool GetFirstTimeUse() { return firstTimeUse; }
	public void SetFirstTimeUse(bool value) { firstTimeUse = value; }
	public Dictionary<string, int> GetAchievements() { return achievements; }
	public Dictionary<string, int> GetAchievementsStatus() { return achievementsStatus; }
	/// <summary>
	/// The setters replace a status table outright, so a table with other keys changes which keys
	/// ProfileManager saves.
	/// </summary>
	public void SetAchievementsStatus(Dictionary<string, int> value) { achievementsStatus = value; }
	public Dictionary<string, int> GetScores() { return scores; }
	public Dictionary<string, int> GetScoresStatus() { return scoresStatus; }
	public void SetScoresStatus(Dictionary<string, int> value) { scoresStatus = value; }
	public Dictionary<string, int> GetWeapons() { return weapons; }
} //end of PlayerProfile
