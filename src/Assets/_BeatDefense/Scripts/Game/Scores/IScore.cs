/*
 * Score contract: value and multiplier with a change signal, stars and percent, adding kills by
 * hit precision, and resets.
 */
using eDriven.Core.Signals;

namespace Assets._BeatDefense.Scripts.Game.Scores
{
    public interface IScore
    {
        int Value { get; }
        int Multiplier { get; }

        ISignal ScoreChanged { get; }

        int Stars { get; }
        int Percent { get; }

        void AddKill(HitPrecision precision);
        void ResetMultiplier();
        void Reset();
    }
}
