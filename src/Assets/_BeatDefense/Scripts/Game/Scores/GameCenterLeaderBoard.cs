/*
 * Leaderboard on the social platform that authenticates the local user, reports the score on game
 * over and caches loaded scores per board. Board names come from the level number through
 * BaseScoreTableName. The cache for boards 1 to 6 is reloaded after a successful authentication
 * and after each report, and GetPosition reads from it. AuthenticationChanged is created in
 * PostInject, so PostInject must run before Initialize, whose callback emits the signal whether or
 * not authentication succeeded.
 */
using System.Collections.Generic;
using Assets.RhythmDefense.Scripts.Game;
using eDriven.Core.Signals;
using UnityEngine.SocialPlatforms;
using Zenject;

namespace Assets._BeatDefense.Scripts.Game.Scores
{
    public class GameCenterLeaderBoard : ILeaderBoard
    {
        [Inject]
        private IScore _score;
        [Inject]
        private IGame _game;
        /// <summary>
        /// Formats the level as three digits, so level 1 gives level_001_12.
        /// </summary>
        private const string BaseScoreTableName = "level_{0:000}_12";
        /// <summary>
        /// Maps a board ID to its last loaded scores. Entries are only added or replaced, never
        /// removed.
        /// </summary>
        private Dictionary<string, UnityEngine.SocialPlatforms.IScore[]> _scores = new Dictionary<string, UnityEngine.SocialPlatforms.IScore[]>();

        [PostInject]
        public void PostInject()
        {
            AuthenticationChanged = new Signal();
            _game.StatusChanged.Connect(OnGameStatusChanged);
        }

        public bool IsAuthenticated
        {
            get { return UnityEngine.Social.localUser.authenticated; }
        }

        public ISignal AuthenticationChanged { get; set; }

        public void Initialize()
        {
            UnityEngine.Social.localUser.Authenticate(OnSocialAuthentication);
        }

        private void OnSocialAuthentication(bool success)
        {
            if (success)
            {
                UpdateScoresDictionary();
            }
            AuthenticationChanged.Emit();
        }

        private void OnGameStatusChanged(params object[] parameters)
        {
            if (!UnityEngine.Social.localUser.authenticated)
            {
                return;
            }
            // The first signal parameter is expected to be the status; a missing parameter throws
            // here.
            var status = (Status) parameters[0];
            if (status == Status.GameOver)
            {
                SendScore();
            }
        }

        public void ShowScoreView()
        {
            UnityEngine.Social.ShowLeaderboardUI();
        }

        private void UpdateScoresDictionary()
        {
            // Loads boards 1 to 6, the ones GetPosition looks up for levels 0 to 5.
            for (int i = 1; i <= 6; i++)
            {
                var boardName = BoardNameByLevel(i);
                UnityEngine.Social.LoadScores(boardName, UpdateScores);
            }
        }

        /// <summary>
        /// Takes a zero-based level, so level 0 reads board 1. Returns the local user's zero-based
        /// index in that board's cached scores, or -1 when the board has no cache entry or the user
        /// is not in it.
        /// </summary>
        public int GetPosition(int level)
        {
            var boardName = BoardNameByLevel(level + 1);
            if (!_scores.ContainsKey(boardName))
            {
                return -1;
            }
            var scores = _scores[boardName];
            var position = 0;
            foreach (var score in scores)
            {
                if (score.userID == UnityEngine.Social.localUser.id)
                {
                    return position;
                }
                position++;
            }

            return -1;
        }

        private void UpdateScores(UnityEngine.SocialPlatforms.IScore[] scores)
        {
            // An empty result is dropped, because the board ID can only be read from a score. The
            // key is the platform's leaderboardID, so GetPosition finds the entry only when that
            // ID equals the formatted name.
            if (scores.Length > 0)
            {
                _scores[scores[0].leaderboardID] = scores;
            }
        }

        private string BoardNameByLevel(int level)
        {
            return string.Format(BaseScoreTableName, level);
        }

        private void SendScore()
        {
            var boardName = BoardNameByLevel(_game.NaturalLevelNumber);
            // The reload runs whatever the report's success flag says.
            UnityEngine.Social.ReportScore(_score.Value, boardName, success => UpdateScoresDictionary());
        }
    }
}
