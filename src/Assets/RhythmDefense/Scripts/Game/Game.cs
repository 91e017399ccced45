/*
 * Runs the game's screen flow as one status value, and each assignment to GameStatus emits
 * StatusChanged so listeners such as DisableOnGameStatusChange can react. Start sets the spawner's
 * difficulty from the chosen song and resets score, save and spawner. It then goes to the tutorial
 * or straight to play. While Playing, Tick drives the spawner and, near the song's end, records
 * the win and switches to GameOver. City hits cost health and can end the game, and sixteen
 * consecutive missile kills restore one health.
 */
using Assets._BeatDefense.Scripts.Game;
using Assets._BeatDefense.Scripts.Game.Scores;
using Assets.RhythmDefense.Scripts.Beat;
using Assets.RhythmDefense.Scripts.Game.Ads;
using Assets.RhythmDefense.Scripts.Game.Analytics;
using Assets.RhythmDefense.Scripts.Game.Missiles.Spawners;
using Assets.RhythmDefense.Scripts.Game.Saves;
using eDriven.Core.Signals;
using Zenject;

namespace Assets.RhythmDefense.Scripts.Game
{
	public class Game : IGame
	{
		private Status _gameStatus;

		[Inject]
		private IScore _score;
		[Inject]
		private IBeat _beat;
		[Inject]
		private ISave _save;
		[Inject]
		private IMissileSpawner _spawner;
		[Inject]
		private IAnalyticsManager _analytics;
		[Inject]
		private IAdSystem _ads;

		private int _consecutiveMissiles;
		private int _levelNumber;
		private bool _firstMenu = true;
		private bool _comingFromMenu = true;

		public bool GodMode { get; set; }
		public bool ShowTutorialAlways { get; set; }
		public Song[] Levels { get; set; }

		public Song Level { get; private set; }

		public ISignal StatusChanged { get; set; }

		public Status GameStatus
		{
			get
			{
				return _gameStatus;
			}
			set
			{
				_gameStatus = value;
				StatusChanged.Emit(_gameStatus);
			}
		}

		/// <summary>
		/// This must create the signal before MainMenu runs, because the GameStatus setter emits on
		/// it and would throw on null.
		/// </summary>
		[PostInject]
		public void Initialise()
		{
			StatusChanged = new Signal();
			MainMenu();
		}

		public int NaturalLevelNumber
		{
			get
			{
				return _levelNumber + 1;
			}
		}

		public void LevelSelect()
		{
			GameStatus = Status.LevelSelect;

			// No ad is shown on the first visit or right after the main menu: MainMenu then
			// LevelSelect shows none, while returning here from a level shows an interstitial.
			if (!_firstMenu && !_comingFromMenu)
			{
				_ads.ShowInterstitial();
			}
			_firstMenu = false;
			_comingFromMenu = false;
		}

		public void Start(int level)
		{
			// The index is zero-based, and an index outside Levels throws before anything is
			// reset.
			Level = Levels[level];
			_levelNumber = level;

			_spawner.MinDifficulty = Level.MinDifficulty;
			_spawner.MaxDifficulty = Level.MaxDifficulty;

			_score.Reset();
			_save.Reset();
			_spawner.Reset();

			ChooseStartDestination();
		}

		public void FinishTutorial()
		{
			_save.PlayedTutorial = true;
			StartPlaying();
		}

		private void ChooseStartDestination()
		{
			if (ShowTutorialAlways)
			{
				StartTutorial();
				return;
			}
			if (_save.PlayedTutorial)
				StartPlaying();
			else
				StartTutorial();
		}

		private void StartTutorial()
		{
			GameStatus = Status.Tutorial;
			_analytics.LogScreen("Tutorial");
		}

		private void StartPlaying()
		{
			GameStatus = Status.Playing;
			_analytics.LogScreen("Game");
		}

		public void Pause()
		{
			GameStatus = Status.Paused;
			_analytics.LogScreen("Pause");
		}

		public void Unpause()
		{
			GameStatus = Status.Playing;
			_analytics.LogScreen("Game");
		}

		public void MainMenu()
		{
			_comingFromMenu = true;
			GameStatus = Status.MainMenu;
			_analytics.LogScreen("Main Menu");
		}

		public void HitCity()
		{
			_score.ResetMultiplier();

			// God mode still drops the multiplier, but it skips the health loss, the streak reset
			// and the hit log.
			if (GodMode)
				return;
			else
				_save.Health--;

			CheckHealth();
			_consecutiveMissiles = 0;

			_analytics.LogHitCity();
		}

		public void HitMissile(HitPrecision precision)
		{
			_score.AddKill(precision);
			_analytics.LogHitMissile();
			_consecutiveMissiles++;
			// The counter resets here, so each further run of 16 kills without a city hit restores
			// one more health.
			if (_consecutiveMissiles == 16)
			{
				_save.Health++;
				_consecutiveMissiles = 0;
			}
		}

		private void CheckHealth()
		{
			if (_save.Health <= 0)
				GameOver();
		}

		private void GameOver()
		{
			GameStatus = Status.GameOver;
			_analytics.LogScreen("Game Over");
			_analytics.LogGameOver(NaturalLevelNumber);
		}

		public void Tick()
		{
			if (GameStatus == Status.Playing)
				PlayingTick();
		}

		private bool IsSongFinished
		{
			get
			{
				// This is true during the last five seconds, e.g. a duration of 120 and a time of
				// 115.5 leave 4.5.
				return _beat.SongDuration - _beat.SongTime < 5f;
			}
		}

		/// <summary>
		/// Once finished, the win is logged and saved and the level ends in GameOver.
		/// </summary>
		private void PlayingTick()
		{
			_spawner.Tick();

			if (!IsSongFinished)
				return;

			_analytics.LogWin(NaturalLevelNumber);
			// The next zero-based index is unlocked, while analytics receive the one-based
			// NaturalLevelNumber.
			_save.UnlockLevel(_levelNumber + 1);
			_save.SaveLevelStars(_levelNumber, _score.Stars);
			_save.SaveLevelPercent(_levelNumber, _score.Percent);
			// Leaving Playing stops Tick from calling this again, so the win is logged and saved
			// once.
			GameStatus = Status.GameOver;
		}
	}
}
