using eDriven.Core.Signals;

namespace Assets._BeatDefense.Scripts.Game.Scores
{
    /// <summary>
    /// Leaderboard contract: initialize, show scores, and report authentication state with a signal
    /// on change.
    /// </summary>
    public interface ILeaderBoard
    {
        bool IsAuthenticated { get; }
        ISignal AuthenticationChanged { get; set; }

        void Initialize();
        void ShowScoreView();
    }
}
