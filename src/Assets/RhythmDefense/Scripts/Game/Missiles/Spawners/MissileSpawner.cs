/*
 * Chooses and starts missile patterns. On each Tick it checks whether a new bar has begun, starts
 * a randomly chosen spawner whose difficulty lies between MinDifficulty and MaxDifficulty once the
 * previous one is finished, and then ticks every spawner. OnSpawn carries the chosen missile
 * indices and that spawner's launch times.
 */
using Assets.RhythmDefense.Scripts.Beat;
using eDriven.Core.Signals;
using UnityEngine;
using Zenject;
using Signal = eDriven.Core.Signals.Signal;

namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
	public class MissileSpawner : IMissileSpawner
	{
		private const int SpawnsToLevelUp = 30;
		[Inject] private IBeat _beat;
		[Inject] private IMissile[] _missiles;
		[Inject] private ISpawner[] _spawners;
		[Inject] private IRandom _random;
		private float _lastBeatAdvance;
		private ISpawner _lastSpawner;
		private int _spawnsCounter;

		public int MinDifficulty { get; set; }
		public int MaxDifficulty { get; set; }

		public Signal OnSpawn { get; private set; }
		public Signal OnReset { get; private set; }


		/// <summary>
		/// The signals exist only after injection, so Reset and Tick must not run before it.
		/// </summary>
		[PostInject]
		private void Initialize()
		{
			OnSpawn = new Signal();
			OnReset = new Signal();
		}

		public void Reset()
		{
			foreach (var spawner in _spawners)
				spawner.Reset();
			OnReset.Emit();
			_lastBeatAdvance = 0;
			_lastSpawner = null;
			_spawnsCounter = 0;
		}

		/// <summary>
		/// IsSpawnTime compares against the previous tick's WholeAdvance, so the stored value has
		/// to be updated after the check.
		/// </summary>
		public void Tick()
		{
			if (IsSpawnTime())
				SpawnMissile();

			_lastBeatAdvance = _beat.WholeAdvance;

			foreach (var spawner in _spawners)
				spawner.Tick();
		}

		private void SpawnMissile()
		{
			// A bar that starts while the previous pattern is still running is skipped, not
			// queued.
			if (_lastSpawner != null && !_lastSpawner.IsFinished())
				return;
			FireSpawner();
			_spawnsCounter++;
		}

		private void FireSpawner()
		{
			var spawner = ChooseSpawner();
			var sequence = spawner.Spawn();
			OnSpawn.Emit(sequence, spawner.LaunchTimes);
			_lastSpawner = spawner;
		}

		/// <summary>
		/// Draws spawners at random until one fits the difficulty range, so at least one spawner
		/// must lie within MinDifficulty and MaxDifficulty or the loop never ends.
		/// </summary>
		private ISpawner ChooseSpawner()
		{
			var spawnersLength = _spawners.Length;
			var validSpawnerWasFound = false;
			var spawnerIndex = 0;
			while (!validSpawnerWasFound)
			{
				spawnerIndex = _random.Range(0, spawnersLength);
				var difficulty = _spawners[spawnerIndex].Difficulty;
				if (difficulty >= MinDifficulty && difficulty <= MaxDifficulty)
					validSpawnerWasFound = true;
			}
			return _spawners[spawnerIndex];
		}

		/// <summary>
		/// No spawns happen before song time 3 or once 10 or less remain. Otherwise a spawn happens
		/// only on a tick where WholeAdvance has dropped below its previous value.
		/// </summary>
		public bool IsSpawnTime()
		{
			if (_beat.SongTime < 3)
				return false;
			var endCompletion = _beat.SongDuration - _beat.SongTime;
			if (endCompletion <= 10)
				return false;
			return _beat.WholeAdvance < _lastBeatAdvance;
		}
	}
}
