/*
 * Launches missiles 0 to 7 in order, an eighth note apart, and finishes a whole note after the
 * last launch.
 */
using Assets.RhythmDefense.Scripts.Beat;
using Zenject;

namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class FullEightsSpawner : BaseSpawner
	{
		public override int Difficulty
		{
			get { return 6; }
		}

		public override int[] Spawn()
		{
			base.Spawn();
			// Element 0 keeps its default of 0, so the array is 0 through 7, and at least eight
			// missiles must be injected.
			var missiles = new int[8];
			var times = new float[8];
			times[0] = 0;
			for (int i = 1; i < 8; ++i)
			{
				missiles[i] = i;
				times[i] = _beat.EighthNoteTime;
			}
			var time = FireSequence(missiles, times);
			_finishTime = time + _beat.WholeNoteTime;
			return missiles;
		}
	}
}
