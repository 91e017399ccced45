/*
 * Launches missiles 0 to 3 at gaps of 0, sixteenth, eighth and sixteenth. With a 0.125 sixteenth
 * and a 0.25 eighth the launches come at 0, 0.125, 0.375 and 0.5, and it finishes a whole note
 * later.
 */
using Assets.RhythmDefense.Scripts.Beat;


namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class SSERSSSpawner : BaseSpawner
	{
		public override int Difficulty
		{
			get { return 5; }
		}

		public override int[] Spawn()
		{
			base.Spawn();
			var deltaTime = _beat.SongTime;
			FireMissile(0, deltaTime);
			deltaTime += _beat.SixteenthNoteTime;
			FireMissile(1, deltaTime);
			deltaTime += _beat.EighthNoteTime;
			FireMissile(2, deltaTime);
			deltaTime += _beat.SixteenthNoteTime;
			FireMissile(3, deltaTime);
			_finishTime = deltaTime + _beat.WholeNoteTime;
			return new[] {0, 1, 2, 3};
		}
	}
}
