/*
 * Wraps Unity's global random generator and .NET GUID creation behind IRandom.
 */
using UnityEngine;

namespace Assets.RhythmDefense.Scripts.Game
{
	public class UnityRandom : IRandom
	{
		private readonly char[] _randomChars;

		public UnityRandom()
		{
			_randomChars = "$%#@!*abcdefghijklmnopqrstuvwxyz1234567890?;:ABCDEFGHIJKLMNOPQRSTUVWXYZ^&".ToCharArray();
		}

		public Vector2 InsideUnitCircle
		{
			get { return Random.insideUnitCircle; }
		}

		public float Range(float min, float max)
		{
			return Random.Range(min, max);
		}

		/// <summary>
		/// Unity's integer Random.Range excludes max, so Range(0, n) yields 0 to n−1, while the
		/// float overload can return max.
		/// </summary>
		public int Range(int min, int max)
		{
			return Random.Range(min, max);
		}

		/// <summary>
		/// Picks uniformly from the fixed character pool built in the constructor.
		/// </summary>
		public char RandomCharacter()
		{
			int index = Range(0, _randomChars.Length);
			return _randomChars[index];
		}

		public string Guid()
		{
			return System.Guid.NewGuid().ToString();
		}
	}
}
