/*
 * Random source: a point inside the unit circle, float and int ranges, a character and a GUID
 * string.
 */
using UnityEngine;

namespace Assets.RhythmDefense.Scripts.Game
{
    public interface IRandom
    {
        Vector2 InsideUnitCircle { get; }

        float Range(float min, float max);
        int Range(int min, int max);
        char RandomCharacter();
        string Guid();
    }
}
