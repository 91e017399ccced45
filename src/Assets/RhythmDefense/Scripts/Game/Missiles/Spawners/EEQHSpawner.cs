/*
 * Launches four consecutive missiles with gaps of 0, eighth, eighth and quarter. It finishes a
 * half note after the last launch, so with a 0.25 eighth the launches come at 0, 0.25, 0.5 and
 * 1.0.
 */
using Assets.RhythmDefense.Scripts.Beat;
using Zenject;

namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class EEQHSpawner : BaseSpawner
	{
		public override int Difficulty
		{
			get { return 4; }
		}

		public override int[] Spawn()
		{
			base.Spawn();
			var sequence = GetRandomSequenceOfMissiles(4);
			var time = FireSequence(sequence, 0, _beat.EighthNoteTime, _beat.EighthNoteTime, _beat.QuarterNoteTime);
			_finishTime = time + _beat.HalfNoteTime;
			return sequence;
		}
	}
}
