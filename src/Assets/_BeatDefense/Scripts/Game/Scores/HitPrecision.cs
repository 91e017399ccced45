/*
 * Grades of a missile hit, ordered from Poor, the worst, to Perfect.
 */
namespace Assets._BeatDefense.Scripts.Game.Scores
{
    public enum HitPrecision
    {
        Poor,
        Ok,
        Perfect
    }
}
