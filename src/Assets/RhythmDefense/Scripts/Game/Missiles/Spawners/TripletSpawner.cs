/*
 * Launches three consecutive missiles that split a half note into thirds and finishes two half
 * notes after spawn. With a half note of 1, the launches come at 0, 0.333 and 0.667 and it
 * finishes at 2.
 */
using Assets.RhythmDefense.Scripts.Beat;
using UnityEngine;
using Zenject;

namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class TripletSpawner : BaseSpawner
	{
		public override int Difficulty
		{
			get { return 4; }
		}

		public override int[] Spawn()
		{
			base.Spawn();
			var sequence = GetRandomSequenceOfMissiles(3);
			var tripletQuarterTime = _beat.HalfNoteTime/3;
			FireMissile(sequence[0], _beat.SongTime);
			FireMissile(sequence[1], _beat.SongTime + tripletQuarterTime*1);
			FireMissile(sequence[2], _beat.SongTime + tripletQuarterTime*2);
			_finishTime = _beat.SongTime + _beat.HalfNoteTime*2;
			return sequence;
		}
	}
}
