/*
 * Launches one random missile immediately and finishes at the beat's HalfFromNow.
 */
using Assets.RhythmDefense.Scripts.Beat;

namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class SingleSpawner : BaseSpawner
	{
		public override int Difficulty
		{
			get { return 0; }
		}

		public override int[] Spawn()
		{
			base.Spawn();
			var index = GetRandomMissile();
			FireMissile(index, _beat.SongTime);
			_finishTime = _beat.HalfFromNow;
			return new[] {index};
		}
	}
}
