/*
 * Plays tutorial animations on this object's Animator in response to public calls, allows step 2
 * taps only after EnableTap, and reports completion to the injected IGame.
 */
using System;
using Assets._BeatDefense.Scripts.Game;
using UnityEngine;
using Zenject;
using Object=UnityEngine.Object;

/// <summary>
/// Tutorial trigger
/// </summary>
public class Tutorial : MonoBehaviour
{
    private Animator _animator;

    private bool _disabledStep1;
    /// <summary>
    /// Counts step 2 taps that played the intermediate clip; ReenableStep1 resets it to zero.
    /// </summary>
    private int _destroyedMissiles;
    
    [Inject]
    private IGame _game;

    private bool _canTap;
	
    public void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void ReenableStep1()
    {
        _disabledStep1 = false;
        _destroyedMissiles = 0;
    }

	public void SkipStep1()
    {
        if (_disabledStep1)
            return;

        _animator.Play("Tutorial GameOver");
        _disabledStep1 = true;
    }

    public void SkipStep2()
    {
        if (!_canTap)
            return;

        // Counts 0 and 1 play the intermediate clip, so "Tutorial 3" plays from the third allowed
        // tap on.
        if (_destroyedMissiles < 2)
        {
            _destroyedMissiles++;
            _animator.Play("Tutorial 3 1");
        }
        else
        {
            _animator.Play("Tutorial 3");
        }
    }

    public void FinishTutorial()
    {
        // Skips the report when injection has not supplied a game.
        if (null != _game)
            _game.FinishTutorial();
    }

    public void EnableTap()
    {
        _canTap = true;
    }

    public void DisableTap()
    {
        _canTap = false;
    }
}
