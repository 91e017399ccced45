/*
 * Enables the menu button only while the leaderboard reports an authenticated user, and opens the
 * leaderboard UI on request.
 */
using eDriven.Core.Signals;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Assets._BeatDefense.Scripts.Game.Scores
{
    public class LeaderBoardView : MonoBehaviour
    {
        [Inject]
        private ILeaderBoard _leaderBoard;
        public Button MenuText;

        [PostInject]
        private void Initialize()
        {
            MenuText.interactable = false;
            // Connecting before Initialize means an authentication result emitted during that call
            // still reaches the button. AuthenticationChanged must already exist from the
            // leaderboard's own post-inject step.
            _leaderBoard.AuthenticationChanged.Connect(OnAuthenticationChanged);
            _leaderBoard.Initialize();
        }

        private void OnAuthenticationChanged(params object[] parameters)
        {
            if (_leaderBoard.IsAuthenticated)
            {
                MenuText.interactable = true;
            }
            else
            {
                MenuText.interactable = false;
            }
        }

        public void OpenScoresView()
        {
            _leaderBoard.ShowScoreView();
        }
    }
}
