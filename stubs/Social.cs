// Stand-in for Unity's Social API and the sign-in service behind it (not rebuilt here): a local user who
// signs in at once; while signed in, reported scores and achievements are kept, the latest value per id.
// The namespaces GPGSManager names are declared here too.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform { }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        static readonly LocalUser s_User = new LocalUser();
        static readonly SortedDictionary<string, long> s_Scores = new SortedDictionary<string, long>();
        static readonly SortedDictionary<string, double> s_Progress = new SortedDictionary<string, double>();

        public static ILocalUser localUser => s_User;

        /// <summary>A new run starts signed out.</summary>
        internal static void Reset()
        {
            s_User.authenticated = false;
            s_Scores.Clear();
            s_Progress.Clear();
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (s_User.authenticated)
                s_Scores[board] = score;
            callback(s_User.authenticated);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (s_User.authenticated)
                s_Progress[achievementID] = progress;
            callback(s_User.authenticated);
        }

        public static void ShowLeaderboardUI() => Debug.Log("Leaderboard: " + string.Join(", ", s_Scores.Select(p => p.Key + " " + p.Value)));
        public static void ShowAchievementsUI() => Debug.Log("Achievements: " + string.Join(", ", s_Progress.Select(p => p.Key + " " + p.Value + "%")));
    }
}
