// Stand-in for Google Play Games' PlayGamesPlatform (sign-in and leaderboard service): a local player
// signs in at once; scores are kept per board in memory; the leaderboard UI is only logged.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance.configuration = configuration;
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public PlayGamesClientConfiguration configuration;
        public Dictionary<string, long> bestScores = new Dictionary<string, long>();
        private LocalPlayer player = new LocalPlayer();
        private SavedGameClient savedGameClient = new SavedGameClient();

        public ILocalUser localUser
        {
            get { return player; }
        }

        public ISavedGameClient SavedGame
        {
            get { return savedGameClient; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!bestScores.TryGetValue(board, out best) || score > best)
            {
                bestScores[board] = score;
            }
            // The callback runs before ReportScore returns and always reports success, unlike the
            // real plugin, which answers after its server call.
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            Debug.Log("Leaderboard " + board + ": best " + bestScores[board]);
        }

        private class LocalPlayer : ILocalUser
        {
            private bool signedIn;

            public bool authenticated
            {
                get { return signedIn; }
            }

            public void Authenticate(Action<bool> callback)
            {
                signedIn = true;
                callback(true);
            }
        }
    }
}
