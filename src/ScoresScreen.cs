/*
 * Shows and toggles Google Play Games sign-in on a button whose label also serves as the screen's
 * record of the signed-in state. Once the user is signed in, pending achievements and chapter high
 * scores are pushed through Unity's Social API. An item is reported only when it has been earned
 * but its status entry is still 0, and the callback of a successful report sets that entry to 1.
 * After all reports are queued, both status dictionaries are written back to the profile and
 * saved. The Achievements and Leaderboards buttons open the platform UI only when the user is
 * authenticated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoresScreen : GenericScreen
{
	/// <summary>
	/// SignInPressed reads this button's label text to decide whether to sign in or out, so the
	/// label must stay exactly "Sign In" or "Sign Out".
	/// </summary>
	public Button signInButton;

	void Awake(){
		// A user who is already authenticated gets the "Sign Out" label, and pending data is
		// synced as soon as the screen opens.
		if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated ()) {
			signInButton.GetComponentInChildren<Text> ().text = "Sign Out";
			UpdateOnServer ();
		} else {
			signInButton.GetComponentInChildren<Text> ().text = "Sign In";
		}
	}

	//BackButton pressed handler method. Returns to "MainMenu"
	public void BackButtonPressed()
	{
		//vibrate phone
		VibrateManager.Vibrate();
		//Load the main menu level (i.e. scene)
		LevelManager.Load("MainMenu");
	} //end of BackButtonPressed() method

	public void SignInPressed(){
		VibrateManager.Vibrate ();
		// The "Sign In" label means signed out, so authentication is requested; any other label
		// signs the user out.
		if (signInButton.GetComponentInChildren<Text> ().text.Equals ("Sign In")) {
			Social.localUser.Authenticate ((bool success) => {
				// If authentication fails, the label stays "Sign In" and nothing is reported.
				if (success) {
					signInButton.GetComponentInChildren<Text> ().text = "Sign Out";
					UpdateOnServer ();
				}
			});
		} else {
			GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
			signInButton.GetComponentInChildren<Text> ().text = "Sign In";
		}
	} //end of SignInPressed()

	private void UpdateOnServer(){
		PlayerProfile playerProfile = ProfileManager.GetPlayerProfile();

		// All reporting is skipped unless the profile flags a new score or achievement.
		if (playerProfile.GetNewScoreOrAchievement ()) {
			Dictionary<string, int> achievements = playerProfile.GetAchievements ();
			Dictionary<string, int> achievementsStatus = playerProfile.GetAchievementsStatus ();

			//step1:achievements
			if (achievements ["RISINGBARBARIAN"] == 1 && achievementsStatus ["RISINGBARBARIAN"] == 0) {
				Social.ReportProgress ("CgkIyLzv_JICEAIQAA", 200.0f, (bool success) => {
					if (success) {
						achievementsStatus ["RISINGBARBARIAN"] = 1;
					}
				});
			} //end of RISINGBARBARIAN

			if (achievements ["DEMOLISHER"] == 1 && achievementsStatus ["DEMOLISHER"] == 0) {
				Social.ReportProgress ("CgkIyLzv_JICEAIQAQ", 200.0f, (bool success) => {
					if (success) {
						achievementsStatus ["DEMOLISHER"] = 1;
					}
				});
			} //end of DEMOLISHER

			if (achievements ["FLYINGDEATH"] == 1 && achievementsStatus ["FLYINGDEATH"] == 0) {
				Social.ReportProgress ("CgkIyLzv_JICEAIQAg", 200.0f, (bool success) => {
					if (success) {
						achievementsStatus ["FLYINGDEATH"] = 1;
					}
				});
			} //end of FLYINGDEATH

			if (achievements ["RUTHLESSWARRIOR"] == 1 && achievementsStatus ["RUTHLESSWARRIOR"] == 0) {
				Social.ReportProgress ("CgkIyLzv_JICEAIQAw", 200.0f, (bool success) => {
					if (success) {
						achievementsStatus ["RUTHLESSWARRIOR"] = 1;
					}
				});
			} //end of RUTHLESSWARRIOR

			if (achievements ["DRAGONSLAYER"] == 1 && achievementsStatus ["DRAGONSLAYER"] == 0) {
				Social.ReportProgress ("CgkIyLzv_JICEAIQBA", 200.0f, (bool success) => {
					if (success) {
						achievementsStatus ["DRAGONSLAYER"] = 1;
					}
				});
			} //end of DRAGONSLAYER
	
			//step2:scores
			Dictionary<string, int> scores = playerProfile.GetScores();
			Dictionary<string, int> scoresStatus = playerProfile.GetScoresStatus ();

			// A score of 0 means the chapter has no score yet. For example, a chapter 1 score of
			// 1500 with status 0 is reported, and status becomes 1 if the report succeeds.
			if (scores ["CHAPTER1HIGHESTSCORE"] != 0 && scoresStatus ["CHAPTER1HIGHESTSCORE"] == 0) {
				Social.ReportScore (scores ["CHAPTER1HIGHESTSCORE"], "CgkIyLzv_JICEAIQBQ", (bool success) => {
					if (success) {
						scoresStatus ["CHAPTER1HIGHESTSCORE"] = 1;
					}
				});
			} //end of CHAPTER1HIGHESTSCORE

			if (scores ["CHAPTER2HIGHESTSCORE"] != 0 && scoresStatus ["CHAPTER2HIGHESTSCORE"] == 0) {
				Social.ReportScore (scores ["CHAPTER2HIGHESTSCORE"], "CgkIyLzv_JICEAIQBg", (bool success) => {
					if (success) {
						scoresStatus ["CHAPTER2HIGHESTSCORE"] = 1;
					}
				});
			} //end of CHAPTER2HIGHESTSCORE
	
			if (scores ["CHAPTER3HIGHESTSCORE"] != 0 && scoresStatus ["CHAPTER3HIGHESTSCORE"] == 0) {
				Social.ReportScore (scores ["CHAPTER3HIGHESTSCORE"], "CgkIyLzv_JICEAIQBw", (bool success) => {
					if (success) {
						scoresStatus ["CHAPTER3HIGHESTSCORE"] = 1;
					}
				});
			} //end of CHAPTER3HIGHESTSCORE

			if (scores ["CHAPTER4HIGHESTSCORE"] != 0 && scoresStatus ["CHAPTER4HIGHESTSCORE"] == 0) {
				Social.ReportScore (scores ["CHAPTER4HIGHESTSCORE"], "CgkIyLzv_JICEAIQCA", (bool success) => {
					if (success) {
						scoresStatus ["CHAPTER4HIGHESTSCORE"] = 1;
					}
				});
			} //end of CHAPTER4HIGHESTSCORE
	
			// The status dictionaries are set back on the profile, and the profile is stored and
			// saved, after all reports have been started.
			playerProfile.SetAchievementsStatus(achievementsStatus);
			playerProfile.SetScoresStatus(scoresStatus);
			ProfileManager.SetPlayerProfile(playerProfile);
			ProfileManager.SavePlayerProfile();
		}//end of check for setNewScoreOrAchievement
	} //end of UpdateOnServer()

	public void AchievementsPressed(){
		VibrateManager.Vibrate ();
		// Without authentication, a dialog explains that sign-in is needed and the platform
		// achievements UI is not opened.
		if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated ()) {
			ShowOKDialog ("Not Signed In", "Sign In to check your achievements");
		} else {
			Social.ShowAchievementsUI ();
		}
	}//end of AchievementsPressed()

	public void LeaderboardsPressed(){
		VibrateManager.Vibrate ();
		if (!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated ()) {
			ShowOKDialog ("Not Signed In", "Sign In to check your scores");
		} else {
			Social.ShowLeaderboardUI ();
		}
	}//end of LeadersPressed()
} //end of Scores screen
