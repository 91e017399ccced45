/*
 * IReplay whose calls all do nothing and whose IsAvailable is always false, so
 * ReplayHideIfUnavailable keeps its button non-interactable.
 */
using Assets.RhythmDefense.Scripts.Game.Kamcord;

public class FakeReplay : IReplay
{
    public void ShowMainWindow()
    {
    }

    public void StartRecording()
    {
    }

    public void StopRecording()
    {
    }

    public void Pause()
    {
    }

    public void Resume()
    {
    }

    public void ShowLastReplay()
    {
    }

    public bool IsAvailable
    {
        get { return false; }
    }
}
