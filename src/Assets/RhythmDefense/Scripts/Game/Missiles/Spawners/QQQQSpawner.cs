/*
 * Launches four consecutive missiles a quarter note apart. It finishes a half plus four quarters
 * after spawn, so with a 0.5 quarter and a 1 half it finishes at 3.
 */
using Assets.RhythmDefense.Scripts.Beat;

namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class QQQQSpawner : BaseSpawner
	{
		public override int Difficulty
		{
			get { return 1; }
		}

		public override int[] Spawn()
		{
			base.Spawn();
			var sequence = GetRandomSequenceOfMissiles(4);
			FireSequence(sequence, 0, _beat.QuarterNoteTime, _beat.QuarterNoteTime, _beat.QuarterNoteTime);
			_finishTime = _beat.SongTime + _beat.HalfNoteTime + _beat.QuarterNoteTime*4;
			return sequence;
		}
	}
}
