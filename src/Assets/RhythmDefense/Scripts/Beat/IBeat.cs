/*
 * Declares a song's tempo, playback time in seconds and duration, plus read-only timings for
 * whole, half, quarter, eighth and sixteenth notes, each with a paired advance value, and half and
 * quarter notes from now.
 */
using UnityEngine;

namespace Assets.RhythmDefense.Scripts.Beat
{
    public interface IBeat
    {
        float BPM { get; set; }

        /// <summary>
        /// Time of song in seconds 
        /// </summary>
        float SongTime { get; set; }

        float SongDuration { get; set; }

        float QuarterNoteTime { get; }
        float QuarterAdvance { get; }

        float HalfNoteTime { get; }
        float HalfAdvance { get; }

        float WholeNoteTime { get; }
        float WholeAdvance { get; }

        float EighthNoteTime { get; }
        float EighthAdvance { get; }

        float SixteenthNoteTime { get; }
        float SixteenthAdvance { get; }

        float HalfFromNow { get; }
        float QuarterFromNow { get; }
    }
}
