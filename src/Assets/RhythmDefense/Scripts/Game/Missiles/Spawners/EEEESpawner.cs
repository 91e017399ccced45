/*
 * Launches four consecutive random missiles an eighth note apart and finishes one whole note after
 * the spawn moment.
 */
using Assets.RhythmDefense.Scripts.Beat;
using UnityEngine;
using Zenject;

namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class EEEESpawner : BaseSpawner
	{
		public override int Difficulty
		{
			get { return 4; }
		}

		public override int[] Spawn()
		{
			base.Spawn();
			var sequence = GetRandomSequenceOfMissiles(4);
			var times = new float[4];
			times[0] = 0;
			for (int i = 1; i < 4; ++i)
				times[i] = _beat.EighthNoteTime;
			FireSequence(sequence, times);
			_finishTime = _beat.SongTime + _beat.WholeNoteTime;
			return sequence;
		}
	}
}
