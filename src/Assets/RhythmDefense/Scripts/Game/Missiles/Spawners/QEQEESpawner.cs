/*
 * Launches five consecutive missiles with gaps of 0, quarter, eighth, quarter and eighth, and
 * finishes a half note after the last launch.
 */
using Assets.RhythmDefense.Scripts.Beat;
using Zenject;

namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class QEQEESpawner : BaseSpawner
	{
		public override int Difficulty
		{
			get { return 2; }
		}

		public override int[] Spawn()
		{
			base.Spawn();
			var sequence = GetRandomSequenceOfMissiles(5);
			var time = FireSequence(sequence, 0,
				_beat.QuarterNoteTime, _beat.EighthNoteTime, _beat.QuarterNoteTime, _beat.EighthNoteTime);
			_finishTime = time + _beat.HalfNoteTime; 
			return sequence;
		}
	}
}
