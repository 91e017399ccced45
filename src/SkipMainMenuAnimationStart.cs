/*
 * Skips the first part of the Logo animation on every enable after the first: it waits one frame,
 * then plays Logo from 40 percent of its normalized time.
 */
using System.Collections;
using Assets._BeatDefense.Scripts.Game;
using UnityEngine;
using Zenject;

public class SkipMainMenuAnimationStart : MonoBehaviour
{
    private Animator _animator;
    private bool _firstRun = true;
    [Inject]
    private IGame _game;

    [PostInject]
    private void Initialize()
    {
        _animator = GetComponent<Animator>();
    }

    public void OnEnable()
    {
        // Returning on the first enable also keeps _animator from being used before PostInject
        // sets it.
        if (_firstRun)
        {
            _firstRun = false;
            return;
        }

        StartCoroutine(SkipAnimationStart());
    }

    private IEnumerator SkipAnimationStart()
    {
        yield return null;
        _animator.Play("Logo", 0, .4f);
    }
}
