/*
 * Keeps the running score, the combo multiplier and hit statistics for one play, and derives stars
 * and accuracy from them. AddKill scores each hit by precision at the current multiplier, then
 * raises the multiplier from the streak. ResetMultiplier ends the streak and counts a missed
 * missile. Every change to Value, including the one in Reset, emits ScoreChanged, while Multiplier
 * changes emit nothing.
 */
using eDriven.Core.Signals;
using UnityEngine;

namespace Assets._BeatDefense.Scripts.Game.Scores
{
    public class Score : IScore
    {
        /// <summary>
        /// Serves both as base points and as the streak unit, giving multiplier thresholds at 5, 10
        /// and 15 sequential kills.
        /// </summary>
        private const int BaseKillScore = 10;
        private int _value;
        private int _totalKills;
        private int _sequentialKills;
        private int _failedMissiles;
        private int _poorKills;
        private int _okKills;
        private int _perfectKills;

        public Score()
        {
            Multiplier = 1;
            ScoreChanged = new Signal();
        }

        public int Value
        {
            get { return _value; }
            private set
            {
                _value = value;
                ScoreChanged.Emit();
            }
        }

        public int Multiplier { get; set; }

        public ISignal ScoreChanged { get; set; }

        public int Stars
        {
            get
            {
                // With no kills and no misses the share counts as 0, so the result is 1 star.
                var percent = TotalPlayedMissiles == 0 ? 0 : (float) _totalKills/TotalPlayedMissiles;
                // For example, 15 kills out of 20 gives 0.75 and 2 stars, and 19 out of 20 gives
                // 0.95 and 3 stars.
                if (percent < .75f)
                {
                    return 1;
                }
                if (percent >= .75f && percent < .95f)
                {
                    return 2;
                }
                return 3;
            }
        }

        public int Percent
        {
            get
            {
                // Accuracy weights poor kills at 0.25, ok at 0.5 and perfect at 1; e.g. 2 perfect
                // and 2 poor out of 4 gives 2.5/4, so 63 after rounding; none played gives 0.
                float points = _poorKills*.25f + _okKills*.5f + _perfectKills;
                return TotalPlayedMissiles == 0 ? 0 : Mathf.RoundToInt((points/TotalPlayedMissiles)*100);
            }
        }

        private int TotalPlayedMissiles
        {
            get { return _totalKills + _failedMissiles; }
        }

        public void AddScore(int value)
        {
            Value += value*Multiplier;
        }

        /// <summary>
        /// Ok scores 10, Perfect 20 and Poor 5, each times the multiplier as it stands before
        /// CheckMultiplier runs. The kill that completes a streak step therefore still uses the old
        /// multiplier: the fifth Perfect in a row from multiplier 1 adds 20 and then sets the
        /// multiplier to 2.
        /// </summary>
        public void AddKill(HitPrecision precision)
        {
            _sequentialKills++;
            _totalKills++;
            if (precision == HitPrecision.Ok)
            {
                AddScore(BaseKillScore);
                _okKills++;
            }
            if (precision == HitPrecision.Perfect)
            {
                AddScore(BaseKillScore*2);
                _perfectKills++;
            }
            if (precision == HitPrecision.Poor)
            {
                AddScore(BaseKillScore/2);
                _poorKills++;
            }
            CheckMultiplier();
        }

        public void ResetMultiplier()
        {
            Multiplier = 1;
            ResetSequentialKills();
        }

        private void ResetValue()
        {
            Value = 0;
        }

        private void ResetSequentialKills()
        {
            _sequentialKills = 0;
            _failedMissiles++;
        }

        private void ResetTotalKills()
        {
            _totalKills = 0;
            _failedMissiles = 0;
        }

        public void Reset()
        {
            // Order matters here. ResetMultiplier and ResetSequentialKills each add a failed
            // missile, so ResetTotalKills comes last to bring that count back to 0.
            ResetMultiplier();
            ResetValue();
            ResetSequentialKills();
            ResetKillCounters();
            ResetTotalKills();
        }

        private void ResetKillCounters()
        {
            _okKills = 0;
            _poorKills = 0;
            _perfectKills = 0;
        }

        private void CheckMultiplier()
        {
            // Below 5 sequential kills the multiplier is left as it is; within this class only
            // ResetMultiplier lowers it.
            if (_sequentialKills >= BaseKillScore*1.5f)
            {
                Multiplier = 4;
            }
            else if (_sequentialKills >= BaseKillScore)
            {
                Multiplier = 3;
            }
            else if (_sequentialKills >= BaseKillScore/2)
            {
                Multiplier = 2;
            }
        }
    }
}
