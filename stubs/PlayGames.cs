// Stand-in for Google Play Games as the engine's Social platform: sign-in always succeeds with no
// account, reported scores are kept in memory for the run (the best of each leaderboard), and the
// board is printed instead of shown.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated;
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Console.WriteLine("[Play Games] signed in");
                callback(true);
            }
        }

        readonly LocalUser user = new LocalUser();
        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static bool DebugLogEnabled;
        public ILocalUser localUser => user;

        public static PlayGamesPlatform Activate()
        {
            if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
            return (PlayGamesPlatform)Social.Active;
        }

        public void SignOut()
        {
            user.authenticated = false;
            Console.WriteLine("[Play Games] signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated && (!best.TryGetValue(board, out long old) || score > old)) best[board] = score;
            callback(user.authenticated);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("[Play Games] leaderboards:" + (best.Count == 0 ? " none" : ""));
            foreach (var board in best) Console.WriteLine("[Play Games]   " + board.Key + ": " + board.Value);
        }
    }
}
