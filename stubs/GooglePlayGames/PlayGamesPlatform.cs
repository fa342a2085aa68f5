// Stand-in for Google Play Games: the platform that Activate puts behind Social, with a local player that signs in at once.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        // A test sets this to make sign-in fail; it stays until set back.
        public static bool RefuseSignIn;

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        public static void Activate()
        {
            if (!(Social.Active is PlayGamesPlatform))
            {
                Social.Active = new PlayGamesPlatform();
            }
        }

        public ILocalUser localUser => user;

        /// <summary>
        /// Only logs and calls back with the sign-in state, as ReportScore does; the real platform
        /// sends both to Play Games.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Play Games: achievement " + achievementID + " progress " + progress + (user.authenticated ? "" : " refused: not signed in"));
            callback?.Invoke(user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Play Games: leaderboard " + board + " score " + score + (user.authenticated ? "" : " refused: not signed in"));
            callback?.Invoke(user.authenticated);
        }

        /// <summary>
        /// Only logs, as ShowLeaderboardUI does; the real platform opens its own screens.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games: Achievements page shown");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Play Games: Leaderboards page shown");
        }
    }

    class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        public string id => authenticated ? "local-player" : "";
        public string userName => authenticated ? "Player" : "";

        public void Authenticate(Action<bool> callback)
        {
            authenticated = !PlayGamesPlatform.RefuseSignIn;
            Debug.Log(authenticated ? "Play Games: signed in as Player" : "Play Games: sign-in refused");
            callback?.Invoke(authenticated);
        }
    }
}
