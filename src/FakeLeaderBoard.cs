/*
 * Stands in for a leaderboard that is never authenticated and does nothing when asked to
 * initialize or show scores. AuthenticationChanged stays null until PostInject runs.
 */
using Assets._BeatDefense.Scripts.Game.Scores;
using Zenject;
using Signal = eDriven.Core.Signals.Signal;

public class FakeLeaderboard : ILeaderBoard
{
    void ILeaderBoard.Initialize()
    {
    }

    public eDriven.Core.Signals.ISignal AuthenticationChanged { get; set; }

    void ILeaderBoard.ShowScoreView() {
		    }

    bool ILeaderBoard.IsAuthenticated { get { return false; }}

    [PostInject]
	public void PostInject()
	{
		AuthenticationChanged = new Signal();
	}
}
