/*
 * Drives the TypeWriter components on this object and its children from a single Progress value,
 * starting each one later than the one before.
 */
using UnityEngine;

public class MultipleTypeWriter : MonoBehaviour
{
    [Range(0, 1)]
    public float Progress;
    private TypeWriter[] _typeWriters;

    public void Awake()
    {
        _typeWriters = GetComponentsInChildren<TypeWriter>();
    }

    public void Update()
    {
        // A single child has no later start, so its delta is 0.
        var delta = _typeWriters.Length > 1 ? 0.5f/(_typeWriters.Length-1) : 0;
        for (int index = 0; index < _typeWriters.Length; index++)
        {
            var component = _typeWriters[index];
            // With three writers, delta is 0.25, so at Progress 0.5 they get 1, 0.5 and 0. Values
            // above 1 are not capped.
            var newProgress = (Progress-index*delta)*2;
            if (newProgress < 0)
            {
                newProgress = 0;
            }
            component.Progress = newProgress;
        }
    }
}
