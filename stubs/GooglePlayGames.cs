// Stand-in for the Google Play Games plug-in (GooglePlayGames): not the sign-in service. Sign-in
// always succeeds; reported scores and achievements are kept here and answer success only while
// signed in; the achievements and leaderboard views print what was reported.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private static PlayGamesPlatform instance;
        private bool signedIn;
        private readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        private readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return this; } }
        public bool IsAuthenticated() { return signedIn; }
        public void SignOut() { signedIn = false; }

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Console.WriteLine("signed in to Play Games");
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (signedIn)
            {
                achievements[achievementID] = progress;
                Console.WriteLine("achievement reported: " + achievementID);
            }
            callback(signedIn);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn)
            {
                scores[board] = score;
                Console.WriteLine("score reported: " + score + " to " + board);
            }
            callback(signedIn);
        }

        public void ShowAchievementsUI() { Console.WriteLine("achievements view: " + string.Join(", ", achievements.Keys)); }
        public void ShowLeaderboardUI() { Console.WriteLine("leaderboard view: " + string.Join(", ", scores)); }
    }
}
