// Stand-in for the Google Play Games plug-in, a sign-in service that is not rebuilt: signing in
// always succeeds for the local user; the UIs print that they opened; leaderboards keep the best
// score per board.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        readonly LocalUser user = new LocalUser();
        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static void Activate() => Social.Active = Instance;

        public ILocalUser localUser => user;

        public void Authenticate(Action<bool> callback)
        {
            user.SetAuthenticated(true);
            callback(true);
        }

        public void ShowAchievementsUI() => Console.WriteLine("play games: achievements opened");

        public void ShowLeaderboardUI() => Console.WriteLine("play games: leaderboards opened");

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!best.TryGetValue(board, out long old) || score > old) best[board] = score;
            Console.WriteLine("play games: score " + score + " reported to " + board + ", best " + best[board]);
            callback(true);
        }
    }
}
