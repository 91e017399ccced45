/*
 * Google Play Games leaderboard. Initialize activates the Play Games platform before
 * authenticating, and the callback emits AuthenticationChanged on both success and failure. When
 * an authenticated user reaches game over, the current score is reported to the board for that
 * level. PostInject creates AuthenticationChanged and BoardIds, so it must run before anything
 * else.
 */
using Assets.RhythmDefense.Scripts.Game;
using eDriven.Core.Signals;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using Zenject;

namespace Assets._BeatDefense.Scripts.Game.Scores
{
    public class GooglePlayLeaderBoard : ILeaderBoard
    {
        [Inject]
        private IScore _score;
        [Inject]
        private IGame _game;
        /// <summary>
        /// Indexed by the one-based level number minus one, covering levels 1 to 8.
        /// </summary>
        private string[] BoardIds;

        [PostInject]
        public void PostInject()
        {
            AuthenticationChanged = new Signal();
            _game.StatusChanged.Connect(OnGameStatusChanged);
            BoardIds = new[]
            {
                "LEADERBOARD_ID_1",
                "LEADERBOARD_ID_2",
                "LEADERBOARD_ID_3",
                "LEADERBOARD_ID_4",
                "LEADERBOARD_ID_5",
                "LEADERBOARD_ID_6",
                "LEADERBOARD_ID_7",
                "LEADERBOARD_ID_8",
            };
        }

        public bool IsAuthenticated
        {
            get { return UnityEngine.Social.localUser.authenticated; }
        }

        public ISignal AuthenticationChanged { get; set; }

        public void Initialize()
        {
            PlayGamesPlatform.Activate();
            UnityEngine.Social.localUser.Authenticate(OnSocialAuthentication);
        }

        private void OnSocialAuthentication(bool success)
        {
            AuthenticationChanged.Emit();
        }

        private void OnGameStatusChanged(params object[] parameters)
        {
            if (!UnityEngine.Social.localUser.authenticated)
            {
                return;
            }
            // Expects the status in the first parameter.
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

        private void SendScore()
        {
            // A level number outside 1 to 8 throws IndexOutOfRangeException here. With a null
            // callback, the outcome of the report is not observed.
            var boardName = BoardIds[_game.NaturalLevelNumber-1];
            UnityEngine.Social.ReportScore(_score.Value, boardName, null);
        }
    }
}
