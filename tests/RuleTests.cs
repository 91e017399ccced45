/*
 * Checks the game's rules one object at a time, on objects resolved from a Zenject container
 * filled by the game's own GameInstaller through Session.Install, which also resets the save
 * folder, seed, time scale and tilt. No frames play here. Tests set the beat's BPM and SongTime by
 * hand and call Tick themselves. At 120 BPM a quarter note is 0.5 s, which turns the pattern and
 * window data from notes into seconds. Checks on printed output capture the console through
 * Session.Logged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Assets._BeatDefense.Scripts.Game;
using Assets._BeatDefense.Scripts.Game.Scores;
using Assets.RhythmDefense.Scripts.Beat;
using Assets.RhythmDefense.Scripts.Game;
using Assets.RhythmDefense.Scripts.Game.Missiles;
using Assets.RhythmDefense.Scripts.Game.Missiles.Spawners;
using Assets.RhythmDefense.Scripts.Game.Saves;
using Assets.RhythmDefense.Scripts.Game.UI;
using UnityEngine;
using Xunit;
using Zenject;

/// <summary>
/// The rules that the jobs rest on, on the objects that the game's installer binds.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// A new container for each test, because xUnit creates one RuleTests per test.
	/// </summary>
	private readonly DiContainer _container = Session.Install();

	/// <summary>
	/// Tests set BPM through one resolve and SongTime through another, so they rely on the
	/// installer binding IBeat as one shared object.
	/// </summary>
	private IBeat Beat
	{
		get { return _container.Resolve<IBeat>(); }
	}

	[Fact]
	public void TheMultiplierRisesAt5And10And15KillsAndTheKillReachingItScoresAtTheOldRate()
	{
		var score = new Score();
		var multipliers = new List<int>();
		for (int kill = 1; kill <= 15; kill++)
		{
			score.AddKill(HitPrecision.Perfect);
			multipliers.Add(score.Multiplier);
			if (kill == 5)
				Assert.Equal(100, score.Value);
		}
		Assert.Equal(new[] {1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 4}, multipliers);
		score.ResetMultiplier();
		score.AddKill(HitPrecision.Ok);
		Assert.Equal(1, score.Multiplier);
	}

	[Theory]
	[InlineData(2, 1, 1)]
	[InlineData(3, 1, 2)]
	[InlineData(18, 1, 2)]
	[InlineData(19, 1, 3)]
	public void StarsFollowTheShareOfMissilesKilled(int kills, int misses, int stars)
	{
		var score = new Score();
		for (int i = 0; i < kills; i++)
			score.AddKill(HitPrecision.Poor);
		for (int i = 0; i < misses; i++)
			score.ResetMultiplier();
		Assert.Equal(stars, score.Stars);
	}

	[Fact]
	public void PercentWeighsPoorOkAndPerfectKillsAndResetStartsAgain()
	{
		var score = new Score();
		score.AddKill(HitPrecision.Perfect);
		score.AddKill(HitPrecision.Ok);
		score.AddKill(HitPrecision.Poor);
		score.ResetMultiplier();
		Assert.Equal(44, score.Percent);
		// The sums give the points per kill: Perfect 20, Ok 10 (from the check after Reset), and
		// so Poor 35 − 30 = 5. Reset clears the kills, the miss and the value, so one Ok kill
		// alone reads 50%.
		Assert.Equal(35, score.Value);
		score.Reset();
		score.AddKill(HitPrecision.Ok);
		Assert.Equal(50, score.Percent);
		Assert.Equal(10, score.Value);
	}

	[Theory]
	[InlineData(9.84f, false, HitPrecision.Poor)]
	[InlineData(9.86f, true, HitPrecision.Poor)]
	[InlineData(9.92f, true, HitPrecision.Ok)]
	[InlineData(10f, true, HitPrecision.Perfect)]
	[InlineData(10.08f, true, HitPrecision.Ok)]
	[InlineData(10.14f, true, HitPrecision.Poor)]
	[InlineData(10.16f, false, HitPrecision.Poor)]
	public void AMissileIsTouchedOnlyInItsWindowAndRatedByBand(float songTime, bool inside, HitPrecision precision)
	{
		Beat.BPM = 120;
		Beat.SongTime = 9;
		var missile = _container.Resolve<IMissile[]>()[0];
		missile.Spawn();
		Assert.Equal(10f, missile.InterceptionTime);
		Beat.SongTime = songTime;
		Assert.Equal(inside, missile.Touched());
		Assert.Equal(!inside, missile.Spawned);
		Assert.Equal(inside ? 1 : 0, _container.Resolve<IScore>().Value > 0 ? 1 : 0);
		if (inside)
			Assert.Equal(precision, missile.GetHitPrecision());
	}

	[Fact]
	public void SavesKeepTheBestStarsAndPercentAndLevelZeroIsOpen()
	{
		var save = _container.Resolve<ISave>();
		save.SaveLevelStars(0, 3);
		save.SaveLevelStars(0, 2);
		save.SaveLevelStars(1, 0);
		save.SaveLevelPercent(0, 80);
		save.SaveLevelPercent(0, 60);
		Assert.Equal(3, save.LevelStars(0));
		Assert.Equal(0, save.LevelStars(1));
		Assert.Equal(80, save.LevelPercent(0));
		Assert.True(save.IsLevelUnlocked(0));
		Assert.False(save.IsLevelUnlocked(2));
		save.UnlockLevel(2);
		Assert.True(save.IsLevelUnlocked(2));
		Assert.False(save.IsLevelUnlocked(3));
		save.AllLevelsUnlocked = true;
		Assert.True(save.IsLevelUnlocked(3));
		save.Health = 12;
		Assert.Equal(10, save.Health);
	}

	[Theory]
	[InlineData("SingleSpawner", 2, "0")]
	[InlineData("QQRRSpawner", 4, "0 1")]
	[InlineData("QQQQSpawner", 6, "0 1 2 3")]
	[InlineData("QQRQSpawner", 6, "0 1 3")]
	[InlineData("QRQQSpawner", 6, "0 2 3")]
	[InlineData("QEQEESpawner", 5, "0 1 1.5 2.5 3")]
	[InlineData("QEEQQSpawner", 5, "0 1 1.5 2 3")]
	[InlineData("HQEESpawner", 5.5, "0 2 3 3.5")]
	[InlineData("TripletSpawner", 4, "0 0.6667 1.3333")]
	[InlineData("EEEESpawner", 4, "0 0.5 1 1.5")]
	[InlineData("EEQHSpawner", 4, "0 0.5 1 2")]
	[InlineData("SSERSSSpawner", 5, "0 0.25 0.75 1")]
	[InlineData("FullEightsSpawner", 7.5, "0 0.5 1 1.5 2 2.5 3 3.5")]
	[InlineData("QuintupletSpawner", 8, "0 0.8 1.6 2.4 3.2")]
	[InlineData("SextupletSpawner", 8, "0 0.6667 1.3333 2 2.6667 3.3333")]
	public void EachPatternLaunchesAndFinishesOnItsNotes(string pattern, double finishQuarters, string launchQuarters)
	{
		const float quarter = 0.5f;
		Beat.BPM = 120;
		Beat.SongTime = 10;
		var spawner = Array.Find(_container.Resolve<ISpawner[]>(), candidate => candidate.GetType().Name == pattern);
		var sequence = spawner.Spawn();
		var launches = launchQuarters.Split(' ');
		Assert.Equal(launches.Length, sequence.Length);
		for (int i = 0; i < sequence.Length; i++)
			Assert.Equal(10 + double.Parse(launches[i], CultureInfo.InvariantCulture)*quarter, spawner.LaunchTimes[sequence[i]], 3);
		// The spawner is probed 0.01 s before and 0.01 s after the finish time, so the finish must
		// fall between them.
		Beat.SongTime = 10 + (float) finishQuarters*quarter - 0.01f;
		spawner.Tick();
		Assert.False(spawner.IsFinished());
		Beat.SongTime += 0.02f;
		spawner.Tick();
		Assert.True(spawner.IsFinished());
	}

	[Fact]
	public void ASequenceWrapsPastTheLastMissile()
	{
		// A fixed random value of 6 makes index 6 the start. Four quarters take 6 and 7, then wrap
		// past index 7 to 0 and 1.
		_container.Bind<IRandom>().To<IRandom>(new FixedRandom(6));
		var spawner = (ISpawner) _container.Resolve(typeof (QQQQSpawner));
		Assert.Equal(new[] {6, 7, 0, 1}, spawner.Spawn());
	}

	[Fact]
	public void PatternsSpawnOnlyAtBarStartsAwayFromTheSongEndsAndAfterTheLastOneFinished()
	{
		var spawner = _container.Resolve<IMissileSpawner>();
		var spawns = new List<float>();
		spawner.OnSpawn.Connect(parameters => spawns.Add(Beat.SongTime));
		Beat.BPM = 120;
		Beat.SongDuration = 30;
		spawner.MinDifficulty = spawner.MaxDifficulty = 6;
		spawner.Reset();
		// At 120 BPM a bar lasts 2 s. Spawns at 4, 8, 12 and 16 s mean none before 4 s and none in
		// the song's last 14 s. Each spawn also skips a bar, while the running pattern is still
		// going.
		for (var time = 0f; time < 30; time += 0.05f)
		{
			Beat.SongTime = time;
			spawner.Tick();
		}
		// Adding 0.05 each step drifts, so spawn times land just past the bar start, and flooring
		// absorbs that.
		Assert.Equal(new[] {4f, 8f, 12f, 16f}, spawns.ConvertAll(time => (float) Math.Floor(time)));
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(4, 4)]
	[InlineData(7, 7)]
	public void OnlyPatternsInTheDifficultyRangeSpawn(int min, int max)
	{
		var spawner = _container.Resolve<IMissileSpawner>();
		var spawners = _container.Resolve<ISpawner[]>();
		var difficulties = new List<int>();
		// At the moment of a spawn, the first unfinished pattern is taken to be the one just
		// spawned.
		spawner.OnSpawn.Connect(parameters => difficulties.Add(Array.Find(spawners, pattern => !pattern.IsFinished()).Difficulty));
		Beat.BPM = 120;
		Beat.SongDuration = 100;
		spawner.MinDifficulty = min;
		spawner.MaxDifficulty = max;
		for (var time = 0f; time < 90; time += 0.05f)
		{
			Beat.SongTime = time;
			spawner.Tick();
		}
		Assert.True(difficulties.Count > 5);
		Assert.All(difficulties, difficulty => Assert.InRange(difficulty, min, max));
	}

	[Fact]
	public void NotesFollowTheBpmAndAdvancesRunWithinTheirNote()
	{
		Beat.BPM = 120;
		Beat.SongTime = 5.3f;
		// At 120 BPM, note lengths run from 2 s for a whole note down to 0.125 s for a sixteenth.
		// Each advance is the time since the last such note: 5.3 mod 2 = 1.3, mod 1 = 0.3, mod 0.5
		// = 0.3, mod 0.25 = 0.05, mod 0.125 = 0.05. FromNow adds one note: 5.3 + 1 = 6.3 and 5.3 +
		// 0.5 = 5.8.
		Assert.Equal(new[] {0.5f, 1, 2, 0.25f, 0.125f}, new[] {Beat.QuarterNoteTime, Beat.HalfNoteTime, Beat.WholeNoteTime, Beat.EighthNoteTime, Beat.SixteenthNoteTime});
		Assert.Equal(1.3f, Beat.WholeAdvance, 4);
		Assert.Equal(0.3f, Beat.HalfAdvance, 4);
		Assert.Equal(0.3f, Beat.QuarterAdvance, 4);
		Assert.Equal(0.05f, Beat.EighthAdvance, 4);
		Assert.Equal(0.05f, Beat.SixteenthAdvance, 4);
		Assert.Equal(6.3f, Beat.HalfFromNow, 4);
		Assert.Equal(5.8f, Beat.QuarterFromNow, 4);
	}

	[Fact]
	public void SixteenHitsInARowRestoreOneHealthAndGodModeKeepsIt()
	{
		var game = StartedGame();
		var save = _container.Resolve<ISave>();
		// The city hit takes health to 9. Fifteen kills leave it there, and the sixteenth brings
		// it back to 10. In god mode a city hit keeps health at 10 but still resets the multiplier
		// to 1.
		game.HitCity();
		for (int i = 0; i < 15; i++)
			game.HitMissile(HitPrecision.Ok);
		Assert.Equal(9, save.Health);
		game.HitMissile(HitPrecision.Ok);
		Assert.Equal(10, save.Health);

		game.GodMode = true;
		game.HitCity();
		Assert.Equal(10, save.Health);
		Assert.Equal(1, _container.Resolve<IScore>().Multiplier);
	}

	[Fact]
	public void ShowTutorialAlwaysOpensTheTutorialAfterItWasPlayed()
	{
		var game = StartedGame();
		Assert.Equal(Status.Playing, game.GameStatus);
		// StartedGame marks the tutorial as played, so the first Start goes straight to Playing.
		// With the flag set, the same level opens the tutorial again.
		game.ShowTutorialAlways = true;
		game.Start(0);
		Assert.Equal(Status.Tutorial, game.GameStatus);
	}

	[Fact]
	public void TheGameCenterBoardFindsThePlayerOnceTheScoreIsReportedAtGameOver()
	{
		var board = new GameCenterLeaderBoard();
		_container.Inject(board);
		var game = StartedGame();
		board.Initialize();
		// Ten city hits take health from 10 to 0 and end the game, which reports the score. Once
		// that report is in, GetPosition(0) answers 0.
		for (int i = 0; i < 10; i++)
			game.HitCity();
		Assert.Equal(0, board.GetPosition(0));
	}

	[Fact]
	public void TheReplayStartsPausesResumesAndStopsByStatus()
	{
		var observer = _container.Resolve<ReplayObserver>();
		var logged = Session.Logged(() =>
		{
			// A return to Playing resumes the recording only after a pause. After a stop it
			// records anew. Paused logs "paused" even after GameOver.
			foreach (var status in new[] {Status.Playing, Status.Paused, Status.Playing, Status.GameOver, Status.Paused, Status.LevelSelect, Status.Playing, Status.MainMenu})
				observer.ChangeStatus(status);
		});
		var calls = new List<string>();
		foreach (var line in logged.Split('\n'))
		{
			if (line.StartsWith("Everyplay: "))
				calls.Add(line.Substring(11).Split(' ', ',')[0]);
		}
		Assert.Equal(new[] {"recording", "paused", "resumed", "stopped", "paused", "stopped", "recording", "stopped"}, calls);
	}

	[Fact]
	public void ARandomizedStringRevealsItsTextFromTheLeftWithARandomTail()
	{
		var factory = _container.Resolve<RandomizedString.Factory>();
		// With a tail of 2, the length is the index plus 2, capped at the text's length. Index 0
		// gives 2, index 3 gives "HEL" plus 2 characters, index 4 gives 5, index 5 gives the whole
		// text, and empty text stays empty.
		var text = factory.Create("HELLO", 2);
		Assert.Equal(2, text.RandomizeFromIndex(0).Length);
		Assert.StartsWith("HEL", text.RandomizeFromIndex(3));
		Assert.Equal(5, text.RandomizeFromIndex(3).Length);
		Assert.Equal(5, text.RandomizeFromIndex(4).Length);
		Assert.Equal("HELLO", text.RandomizeFromIndex(5));
		Assert.Equal(string.Empty, factory.Create(string.Empty, 2).RandomizeFromIndex(1));
	}

	/// <summary>
	/// A single level at 120 BPM with difficulty up to 1. The tutorial is marked as played so that
	/// Start(0) begins play at once.
	/// </summary>
	private IGame StartedGame()
	{
		var game = _container.Resolve<IGame>();
		game.Levels = new[] {new Song {BPM = 120, MaxDifficulty = 1, FileName = "Song"}};
		_container.Resolve<ISave>().PlayedTutorial = true;
		game.Start(0);
		return game;
	}

	/// <summary>
	/// Makes random choices predictable. Both Range overloads ignore their bounds and return the
	/// fixed value, the circle point is zero, every character is '?', and the Guid is empty.
	/// </summary>
	private class FixedRandom : IRandom
	{
		private readonly int _value;

		public FixedRandom(int value)
		{
			_value = value;
		}

		public Vector2 InsideUnitCircle
		{
			get { return Vector2.zero; }
		}

		public float Range(float min, float max)
		{
			return _value;
		}

		public int Range(int min, int max)
		{
			return _value;
		}

		public char RandomCharacter()
		{
			return '?';
		}

		public string Guid()
		{
			return string.Empty;
		}
	}
}
