/*
 * Launches six missiles spread evenly across one whole note, rated difficulty 7.
 */
namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class SextupletSpawner : TupletBaseSpawner
	{
		public override int Difficulty
		{
			get { return 7; }
		}

		public override int Tuplet
		{
			get { return 6; }
		}
	}
}
