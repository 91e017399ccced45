/*
 * Implements IReplay on the Everyplay static API, passing each recording and window call straight
 * through.
 */
using Assets._BeatDefense.Scripts.Game;
using Assets._BeatDefense.Scripts.Game.Scores;
using Assets.RhythmDefense.Scripts.Game.Kamcord;
using UnityEngine;
using Zenject;

public class EveryplaySystem : IReplay
{
    [Inject]
    private IScore _score;
    [Inject]
    private IGame _game;

    public void StartRecording()
    {
        Everyplay.StartRecording();
    }

    public void StopRecording()
    {
        // Before stopping, sets the current score, accuracy percent and the level's artist and
        // song title as metadata.
        Everyplay.SetMetadata("score", _score.Value);
        Everyplay.SetMetadata("percent", _score.Percent);
        Everyplay.SetMetadata("song_artist", _game.Level.Artist);
        Everyplay.SetMetadata("song_title", _game.Level.Name);
        Everyplay.StopRecording();
    }

    public void Pause()
    {
        Everyplay.PauseRecording();
    }

    public void Resume()
    {
        Everyplay.ResumeRecording();
    }

    public void ShowLastReplay()
    {
        Everyplay.ShowSharingModal();
    }

    public void ShowMainWindow()
    {
        Everyplay.Show();
    }

    public bool IsAvailable
    {
        // Available only when Everyplay is supported and recording is supported on this device.
        get { return Everyplay.IsSupported() && Everyplay.IsRecordingSupported(); }
    }
}
