/*
 * Shared scheduling for missile patterns. A subclass's Spawn calls base.Spawn to clear the
 * schedule, then gives launch times through FireMissile or FireSequence and sets _finishTime. Tick
 * spawns each scheduled missile once song time reaches its launch time, and marks the spawner
 * finished when song time reaches _finishTime.
 */
using Assets.RhythmDefense.Scripts.Beat;
using Zenject;

namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class BaseSpawner : ISpawner
	{
		[Inject] protected IMissile[] _missiles;
		[Inject] protected IBeat _beat;
		[Inject] protected IRandom _random;
		/// <summary>
		/// True means no launch is pending. FireMissile clears the flag for an index, and Tick sets
		/// it again after spawning.
		/// </summary>
		private bool[] _launchedMissiles;
		private float[] _launchTimes;
		protected int[] _missileIndexes;
		protected float _finishTime;
		/// <summary>
		/// Starts true, so Tick does nothing until the first Spawn.
		/// </summary>
		protected bool _finished = true;

		public virtual int Difficulty { get; private set; }

		public float[] LaunchTimes
		{
			get
			{
				return _launchTimes;
			}
		}

		[PostInject]
		public void Initialise()
		{
			_launchedMissiles = new bool[_missiles.Length];
			_launchTimes = new float[_missiles.Length];
		}

		public void Reset()
		{
			RecreateLaunchedMissiles();
			_finished = true;
			_finishTime = 0;
		}

		/// <summary>
		/// This base version also resets every missile, so subclasses must call it before they
		/// schedule anything.
		/// </summary>
		public virtual int[] Spawn()
		{
			RecreateLaunchedMissiles();
			_finished = false;
			return _missileIndexes;
		}

		private void RecreateLaunchedMissiles()
		{
			for (int i = 0; i < _missiles.Length; i++)
			{
				_launchTimes[i] = 0;
				_launchedMissiles[i] = true;
				_missiles[i].Reset();
			}
		}

		protected void FireMissile(int index, float time)
		{
			_launchTimes[index] = time;
			_launchedMissiles[index] = false;
		}

		protected int GetRandomMissile()
		{
			return _random.Range(0, _missiles.Length);
		}

		/// <summary>
		/// Picks a random first index and then takes the following indices, wrapping to 0. Example:
		/// with 8 missiles, a start of 6 and size 4 gives 6, 7, 0, 1. The size must be at least 1.
		/// </summary>
		protected int[] GetRandomSequenceOfMissiles(int size)
		{
			int[] result = new int[size];
			int firstMissileIndex = GetRandomMissile();
			result[0] = firstMissileIndex;
			for (int i = 1; i < size; i++)
			{
				int nextMissileIndex = result[i - 1] + 1;
				if (nextMissileIndex >= _missiles.Length)
					nextMissileIndex = 0;
				result[i] = nextMissileIndex;
			}
			return result;
		}

		public virtual void Tick()
		{
			if (_finished)
				return;
			
			for (int i = 0; i < _missiles.Length; i++)
			{
				var wasntLaunchedYet = !_launchedMissiles[i];
				var launchTime = _launchTimes[i];
				if (wasntLaunchedYet && _beat.SongTime >= launchTime)
				{
					var missile = _missiles[i];
					missile.Spawn();
					_launchedMissiles[i] = true;
				}
			}

			if (_beat.SongTime >= _finishTime)
			{
				_finished = true;
			}
		}

		public virtual bool IsFinished()
		{
			return _finished;
		}

		/// <summary>
		/// Each time is a gap added to a running total that starts at the current song time, and
		/// the method returns the last launch time. Example: song time 10 with gaps 0, 0.25, 0.25,
		/// 0.5 gives launches at 10, 10.25, 10.5 and 11.
		/// </summary>
		protected float FireSequence(int[] missiles, params float[] times)
		{
			_missileIndexes = missiles;
			if (missiles.Length != times.Length)
				DebugTools.LogError("Secuencia de misiles mál configurada. El número de tiempos es diferente al de misiles.");
			var deltaTime = _beat.SongTime;
			for (int index = 0; index < missiles.Length; index++)
			{
				var missileIndex = missiles[index];
				deltaTime += times[index];
				FireMissile(missileIndex, deltaTime);
			}
			return deltaTime;
		}
	}
}
