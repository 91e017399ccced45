/*
 * Launches Tuplet consecutive missiles evenly across one whole note and finishes two whole notes
 * after spawn.
 */
using Assets.RhythmDefense.Scripts.Beat;

namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class TupletBaseSpawner : BaseSpawner
	{
		public virtual int Tuplet { get; set; }

		public override int[] Spawn()
		{
			base.Spawn();
			var sequence = GetRandomSequenceOfMissiles(Tuplet);
			// With Tuplet 5 and a whole note of 2, each step is 0.4, so the launches come at 0,
			// 0.4, 0.8, 1.2 and 1.6. Tuplet must be at least 1.
			var tupletQuarterTime = _beat.WholeNoteTime/Tuplet;
			for (int i = 0; i < Tuplet; i++)
			{
				FireMissile(sequence[i], _beat.SongTime + tupletQuarterTime*i);
			}
			_finishTime = _beat.SongTime + _beat.WholeNoteTime*2;
			return sequence;
		}
	}
}
