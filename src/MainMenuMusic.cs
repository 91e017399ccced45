/*
 * Reacts to game status and ad callbacks by starting or stopping the sibling AudioSource.
 * Everything is wired after injection, and the first status check waits one frame. Play and Stop
 * share the component's coroutines: WaitForLoop switches to the looping clip once the intro length
 * has passed, and Stop cancels any pending switch with StopAllCoroutines.
 */
using System.Collections;
using Assets._BeatDefense.Scripts.Game;
using Assets.RhythmDefense.Scripts.Game.Ads;
using eDriven.Core.Signals;
using UnityEngine;
using Zenject;

/// <summary>
/// Plays the intro clip once, then the loop clip, in MainMenu and LevelSelect; stops for ads and for
/// other statuses.
/// </summary>
[RequireComponent(typeof (AudioSource))]
public class MainMenuMusic : MonoBehaviour
{
    public AudioClip IntroClip;
    public AudioClip LoopClip;
    private AudioSource _audio;
    [Inject]
    private IGame _game;
    [Inject]
    private IAdSystem _adSystem;

    [PostInject]
    private void PostInject()
    {
        _audio = GetComponent<AudioSource>();
        _game.StatusChanged.Connect(OnGameStatusChange);
        // These assignments replace any callbacks the ad system already held. After an ad, the
        // current status decides again whether the music resumes.
        _adSystem.OnStartShowingAd = () => { Stop(); };
        _adSystem.OnFinishedShowingAd = () => { OnGameStatusChange(null); };
        StartCoroutine(WaitAndStartMusic());
    }

    private bool ShouldPlayTheIntro
    {
        get
        {
            return _game.GameStatus == Assets.RhythmDefense.Scripts.Game.Status.MainMenu ||
                   _game.GameStatus == Assets.RhythmDefense.Scripts.Game.Status.LevelSelect;
        }
    }

    /// <summary>
    /// Parameters are ignored and the status is read from the game, which is why the ad callback
    /// and the startup coroutine can pass null.
    /// </summary>
    private void OnGameStatusChange(params object[] parameters)
    {
        if (ShouldPlayTheIntro)
        {
            Play();
        }
        else { Stop(); }
    }

    private void Play()
    {
        // Returning while audio plays keeps repeated MainMenu or LevelSelect statuses from
        // restarting the intro.
        if (_audio.isPlaying)
        {
            return;
        }
        PlayIntro();
        StartCoroutine(WaitForLoop());
    }

    private void Stop()
    {
        _audio.Stop();
        StopAllCoroutines();
    }

    private void PlayClip(AudioClip clip)
    {
        _audio.clip = clip;
        _audio.Play();
    }

    private void PlayIntro()
    {
        PlayClip(IntroClip);
        _audio.loop = false;
    }

    private void PlayLoop()
    {
        PlayClip(LoopClip);
        _audio.loop = true;
    }

    private IEnumerator WaitAndStartMusic()
    {
        yield return null;
        OnGameStatusChange(null);
    }

    private IEnumerator WaitForLoop()
    {
        yield return new WaitForSeconds(IntroClip.length);
        PlayLoop();
    }
}
