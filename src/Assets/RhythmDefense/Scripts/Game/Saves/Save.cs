/*
 * Keeps session health in memory and reads or writes tutorial, level unlock, star, percent and
 * user-id values through the injected save system. Per-level keys are a SaveKeys prefix joined
 * with the level number.
 */
using System;
using eDriven.Core.Signals;
using Zenject;
using Signal = eDriven.Core.Signals.Signal;

namespace Assets.RhythmDefense.Scripts.Game.Saves
{
	public class Save : ISave
	{
		[Inject] private _BeatDefense.Scripts.Game.Saves.ISaveSystem _saveSystem;
		[Inject] private IRandom _random;

		private int _health;

		/// <summary>
		/// The signal is created before ResetHealth because the Health setter emits on it; injected
		/// fields are not yet set at this point.
		/// </summary>
		public Save()
		{
			HealthChanged = new Signal();
			ResetHealth();
		}

		public bool AllLevelsUnlocked { get; set; }
		public int Health
		{
			get { return _health; }
			set
			{
				_health = value;
				// Health is capped at 10 but has no lower bound, and every assignment emits
				// HealthChanged, even when the value is unchanged.
				if (_health > 10)
					_health = 10;
				HealthChanged.Emit(_health);
			}
		}

		public bool PlayedTutorial
		{
			get { return _saveSystem.Load(SaveKeys.FinishedTutorial, false); }
			set { _saveSystem.Save(SaveKeys.FinishedTutorial, value); }
		}


		public ISignal HealthChanged { get; set; }

		public void UnlockLevel(int level)
		{
			_saveSystem.Save(SaveKeys.UnlockedLevel + level, true);
		}

		public bool IsLevelUnlocked(int level)
		{
			// Level 0 is always unlocked, and AllLevelsUnlocked overrides stored unlocks without
			// writing them.
			if (level == 0 || AllLevelsUnlocked)
				return true;
			return _saveSystem.Load(SaveKeys.UnlockedLevel + level, false);
		}

		/// <summary>
		/// Keeps the best value; stars that are not higher rewrite the stored best instead of the
		/// new value.
		/// </summary>
		public void SaveLevelStars(int level, int stars)
		{
			var currentBestStars = _saveSystem.Load(SaveKeys.LevelStars + level, 0);
			if (stars > currentBestStars)
				_saveSystem.Save(SaveKeys.LevelStars + level, stars);
			else
				_saveSystem.Save(SaveKeys.LevelStars + level, currentBestStars);
		}

		public int LevelStars(int level)
		{
			return _saveSystem.Load(SaveKeys.LevelStars + level, 0);
		}

		public void SaveLevelPercent(int level, int percent)
		{
			var currentBestPercent = _saveSystem.Load(SaveKeys.LevelPercent + level, 0);
			if (percent > currentBestPercent)
				_saveSystem.Save(SaveKeys.LevelPercent + level, percent);
		}

		public int LevelPercent(int level)
		{
			return _saveSystem.Load(SaveKeys.LevelPercent + level, 0);
		}

		private void ResetHealth()
		{
			Health = 10;
		}

		public void Reset()
		{
			ResetHealth();
		}

		/// <summary>
		/// Returns the stored id, or a newly generated GUID when none is stored; this method writes
		/// nothing.
		/// </summary>
		public string UserId()
		{
			var randomId = _random.Guid();
			return _saveSystem.Load(SaveKeys.UserId, randomId);
		}
	}
}
