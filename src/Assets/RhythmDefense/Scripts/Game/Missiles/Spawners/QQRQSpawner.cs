/*
 * Launches three consecutive missiles at 0, one quarter and three quarters, leaving the second
 * beat empty. It finishes a half plus four quarters after spawn, for example at 3 when the quarter
 * is 0.5.
 */
using Assets.RhythmDefense.Scripts.Beat;

namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class QQRQSpawner : BaseSpawner
	{
		public override int Difficulty
		{
			get { return 1; }
		}

		public override int[] Spawn()
		{
			base.Spawn();
			var sequence = GetRandomSequenceOfMissiles(3);
			FireMissile(sequence[0], _beat.SongTime);
			FireMissile(sequence[1], _beat.SongTime + _beat.QuarterNoteTime*1);
			FireMissile(sequence[2], _beat.SongTime + _beat.QuarterNoteTime*3);
			_finishTime = _beat.SongTime + _beat.HalfNoteTime + _beat.QuarterNoteTime*4;
			return sequence;
		}
	}
}
