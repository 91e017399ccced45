/*
 * Launches four consecutive missiles with gaps of 0, half, quarter and eighth, and finishes a half
 * note after the last launch.
 */
using Assets.RhythmDefense.Scripts.Beat;
using Zenject;

namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class HQEESpawner : BaseSpawner
	{
		public override int Difficulty
		{
			get { return 3; }
		}

		public override int[] Spawn()
		{
			base.Spawn();
			var sequence = GetRandomSequenceOfMissiles(4);
			var time = FireSequence(sequence, 0, _beat.HalfNoteTime, _beat.QuarterNoteTime, _beat.EighthNoteTime);
			_finishTime = time + _beat.HalfNoteTime;
			return sequence;
		}
	}
}
