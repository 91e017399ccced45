/*
 * Contract for a replay recorder: start, stop, pause and resume recording, show replays or the
 * main window, and report availability.
 */
namespace Assets.RhythmDefense.Scripts.Game.Kamcord
{
    public interface IReplay
    {
        void StartRecording();
        void StopRecording();
        void Pause();
        void Resume();

        void ShowLastReplay();
        void ShowMainWindow();

        bool IsAvailable { get; }
    }
}
