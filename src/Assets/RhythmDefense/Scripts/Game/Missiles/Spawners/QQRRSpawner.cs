/*
 * Launches two consecutive missiles a quarter note apart and finishes a half plus two quarters
 * after spawn, which is 2 with a 0.5 quarter and a 1 half.
 */
using Assets.RhythmDefense.Scripts.Beat;

namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class QQRRSpawner : BaseSpawner
	{
		public override int Difficulty
		{
			get { return 0; }
		}

		public override int[] Spawn()
		{
			base.Spawn();
			var sequence = GetRandomSequenceOfMissiles(2);
			FireMissile(sequence[0], _beat.SongTime);
			FireMissile(sequence[1], _beat.SongTime + _beat.QuarterNoteTime);
			_finishTime = _beat.SongTime + _beat.HalfNoteTime + _beat.QuarterNoteTime*2;
			return sequence;
		}
	}
}
