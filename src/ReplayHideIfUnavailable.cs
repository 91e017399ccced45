/*
 * Keeps the sibling Button interactable only while the injected replay recorder reports itself
 * available, rechecking every 5 seconds for as long as the coroutine runs.
 */
using System.Collections;
using Assets.RhythmDefense.Scripts.Game.Kamcord;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class ReplayHideIfUnavailable : MonoBehaviour
{
    [Inject]
    private IReplay _replay;

    private Button _button;

    [PostInject]
    public void PostInject()
    {
        _button = GetComponent<Button>();
        StartCoroutine(TryToEnable());
    }

    private IEnumerator TryToEnable()
    {
        // If either field is still null, the loop starts only after one 5-second wait, without
        // checking the fields again.
        if (_button == null || _replay == null)
        {
            yield return new WaitForSeconds(5);
        }
        while (true)            
        {
            _button.interactable = _replay.IsAvailable;
            yield return new WaitForSeconds(5);
        }
    }

    public void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(TryToEnable());
    }
}
