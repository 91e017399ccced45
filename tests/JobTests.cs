using System.Reflection;
using System.Text.RegularExpressions;
using Assets.RhythmDefense.Scripts.ParallaxCity;
using Unibill.Impl;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;
using Xunit;

/// <summary>
/// One test a job, playing the example's scenes as the player would.
/// </summary>
public class JobTests
{
	/// <summary>
	/// xUnit builds a new JobTests for each test, so each test gets its own Session: a new
	/// temporary save folder, random seed 1, time scale 1, no tilt, and two frames already played.
	/// Statics outside the save folder still live for the whole run, and the assembly runs its
	/// tests one at a time.
	/// </summary>
	private readonly Session _session = new Session();

	private Player Player
	{
		get { return _session.Player; }
	}

	/// <summary>
	/// The menu music begins on the intro clip and is expected to have moved on to the looping clip
	/// within 2.1 s of play.
	/// </summary>
	[Fact]
	public void TheFirstSceneLoadsTheGameOnTheMainMenuWithItsMusic()
	{
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.True(Session.Shown("MainMenu"));
		var music = Session.Get<AudioSource>("Music");
		Assert.True(music.isPlaying);
		Assert.Equal("Intro", music.clip.name);
		Player.Wait(2.1f);
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal("Loop", music.clip.name);
	}

	[Fact]
	public void LevelSelectShowsEachLevelAndALockedLevelDoesNothing()
	{
		Player.Call("GameView", "LevelSelect");
		var first = Session.Get<LevelSelect>("Level1");
		var second = Session.Get<LevelSelect>("Level2");
		Assert.Equal("01", first.LevelNumberText.text);
		Assert.Equal("Unlocked", Session.Get<Image>("Level1").sprite.name);
		Assert.Equal("0%", first.PercentText.text);
		Assert.False(first.StarsParent.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal("02", second.LevelNumberText.text);
		Assert.Equal("Locked", Session.Get<Image>("Level2").sprite.name);
		Assert.Equal(string.Empty, second.PercentText.text);

		// The locked level is clicked first. If level 1 were clicked first, the Loading screen
		// would already be up and the check on level 2 would prove nothing.
		Player.Call("Level2", "Click");
		Assert.False(Session.Shown("Loading"));
		Player.Call("Level1", "Click");
		Assert.True(Session.Shown("Loading"));
	}

	[Fact]
	public void TheInterstitialShowsOnlyBetweenLevelsWithTheMenuMusicStopped()
	{
		Player.Call("GameView", "LevelSelect");
		Player.Call("GameView", "MainMenu");
		Player.Call("GameView", "LevelSelect");
		// Printed gathers all of this session's output, so this one check covers all three menu
		// switches: none of them showed an advertisement.
		Assert.DoesNotContain("Advertisement", _session.Printed);

		_session.PlayLevel(0);
		Player.Wait(1);
		Player.Call("GameView", "LevelSelect");
		Player.Frame();
		Assert.Contains("Advertisement: showing", _session.Printed);
		var music = Session.Get<AudioSource>("Music");
		Assert.False(music.isPlaying);
		Player.Wait(3);
		Assert.Contains("Advertisement: finished", _session.Printed);
		Assert.True(music.isPlaying);
		Assert.Equal("Intro", music.clip.name);

		// In the second round a level is picked while the advertisement is still up. When it
		// finishes, which makes the second "finished" line, the menu music must stay off instead
		// of restarting.
		_session.PlayLevel(0);
		Player.Call("GameView", "LevelSelect");
		Player.Frame();
		Player.Call("Level1", "Click");
		Player.Wait(3);
		Assert.Equal(2, Regex.Matches(_session.Printed, "Advertisement: finished").Count);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void TheTutorialOpensTheFirstPlayOnly()
	{
		Player.Call("GameView", "LevelSelect");
		Player.Call("Level1", "Click");
		Player.Frame();
		Assert.Contains("Analytics screen: Tutorial", _session.Printed);
		Assert.False(Session.Song.isPlaying);
		Player.Call("Tutorial", "FinishTutorial");
		Assert.True(Session.Song.isPlaying);

		// Restart keeps the save folder, so the song playing at once shows that finishing the
		// tutorial was saved.
		_session.Restart();
		Player.Call("GameView", "LevelSelect");
		Player.Call("Level1", "Click");
		Player.Frame();
		Assert.True(Session.Song.isPlaying);
	}

	[Fact]
	public void TheSongPlaysAndPatternsSpawnOnTheBarWithALineJoiningTheirMarkers()
	{
		_session.PlayLevel(0);
		Assert.Equal("Song", Session.Song.clip.name);
		_session.Until(() => Session.ShownMarker() >= 0);
		// The first pattern's marker is expected to show between 4 and 4.05 s of song time.
		Assert.InRange(Session.Song.time, 4f, 4.05f);

		// The drawn line sits in a private field, so reflection is used to read its points.
		var line = (VectorLine) typeof (MissileLineView).GetField("_line", BindingFlags.Instance | BindingFlags.NonPublic)
			.GetValue(Session.Get<MissileLineView>("Missiles"));
		Assert.Contains(line.points2.Length, new[] {1, 3, 5, 7});
		// The marker's world position goes to the viewport through the sprite camera and then to
		// screen pixels through the UI camera. The line's first point must match it to three
		// decimals, so the line starts at the shown marker.
		var viewport = Session.Get<Camera>("tk2dCamera").WorldToViewportPoint(Player.Marker(Session.ShownMarker()).transform.position);
		var screen = Session.Get<Camera>("UICamera").ViewportToScreenPoint(viewport);
		Assert.Equal(screen.x, line.points2[0].x, 3);
		Assert.Equal(screen.y, line.points2[0].y, 3);
	}

	[Fact]
	public void ATapInTheWindowRatesAndScoresAndATapOutsideOnlyHidesTheMarker()
	{
		_session.PlayLevel(0);
		_session.Until(() => Session.ShownMarker() >= 0);
		var hit = Session.ShownMarker();
		// The assertions expect this hit to rate Perfect, score 20 at multiplier 1, and hide its
		// marker.
		Player.Hit(0.15f);
		Assert.True(Session.Shown("Perfect" + hit));
		Assert.False(Session.Shown("Ok" + hit));
		Assert.Equal("20", Session.Text("Score"));
		Assert.Equal(1, Session.Get<Animator>("Score").GetInteger("Multiplier"));
		Assert.False(Player.Marker(hit).activeSelf);

		_session.Until(() => Session.ShownMarker() >= 0);
		var early = Session.ShownMarker();
		// The tap comes as soon as the marker shows, which is outside its window. It only hides
		// the marker, and the score stays at 20.
		Player.Tap(early);
		Assert.False(Player.Marker(early).activeSelf);
		Assert.Equal("20", Session.Text("Score"));
		Player.Wait(0.5f);
		Assert.False(Session.Shown("Perfect" + hit));
	}

	[Fact]
	public void MissilesHittingTheCityCostHealthAndTheMultiplierUntilGameOver()
	{
		_session.PlayLevel(0);
		for (int i = 0; i < 6; i++)
			Player.Hit(0.15f);
		Assert.Equal(2, Session.Get<Animator>("Score").GetInteger("Multiplier"));
		var health = Session.Get<Slider>("Health");
		// This waits for a missile to reach the city. The kill right after it finds the multiplier
		// back at 1, which shows that the city hit reset it.
		_session.Until(() => health.value < 10);
		Player.Hit(0.15f);
		Assert.Equal(1, Session.Get<Animator>("Score").GetInteger("Multiplier"));

		_session.PlayLevel(2);
		// A new level brings health back to 10. The damage overlays then follow health: below 7
		// the first overlay shows without the second, and below 3 the third shows.
		Assert.Equal(10, health.value);
		_session.Until(() => health.value < 7);
		Assert.True(Session.Shown("Hit1"));
		Assert.False(Session.Shown("Hit2"));
		_session.Until(() => health.value < 3);
		Assert.True(Session.Shown("Hit3"));
		_session.Until(() => _session.Printed.Contains("Analytics screen: Game Over"));
		Assert.Equal(0, health.value);
	}

	[Fact]
	public void PauseFreezesTheSongAndTheMissilesUntilUnpaused()
	{
		_session.PlayLevel(0);
		_session.Until(() => Session.ShownMarker() >= 0);
		var missile = Player.Find("Missile" + Session.ShownMarker()).transform.Find("Missile Parent");
		Player.Call("GameView", "Pause");
		Assert.True(Session.Shown("PauseMenu"));
		Assert.Equal(0, Time.timeScale);
		var time = Session.Song.time;
		var position = missile.position;
		Player.Wait(1);
		Assert.Equal(time, Session.Song.time);
		Assert.Equal(position, missile.position);

		// The same call a second time unpauses, so Pause toggles. After 0.5 s the song has
		// advanced by that much, to two decimals.
		Player.Call("GameView", "Pause");
		Assert.False(Session.Shown("PauseMenu"));
		Assert.Equal(1, Time.timeScale);
		Player.Wait(0.5f);
		Assert.Equal(time + 0.5f, Session.Song.time, 2);
		Assert.NotEqual(position, missile.position);
	}

	[Fact]
	public void TheWinUnlocksTheNextLevelAndKeepsStarsAndPercent()
	{
		_session.PlayLevel(0);
		Player.Hit(0.15f);
		// The win comes only after the song passes 24.9 s, and it must be logged exactly once. One
		// Perfect kill scores 20, which is reported to the board of level index 0.
		_session.Until(() => Session.Song.time > 24.9f);
		Assert.DoesNotContain("Win", _session.Printed);
		Player.Wait(0.2f);
		Assert.Contains("Analytics event: Game / Win / Song / 1", _session.Printed);
		Assert.Contains("Social: reported 20 to LEADERBOARD_ID_1", _session.Printed);
		Player.Wait(1);
		Assert.Single(Regex.Matches(_session.Printed, "Game / Win"));
		_session.Until(() => !Session.Song.isPlaying);

		// The second pass runs after a Restart, so it checks that the unlock, the star and the
		// percent were saved rather than only held in memory.
		for (int run = 0; run < 2; run++)
		{
			Player.Call("GameView", "LevelSelect");
			var first = Session.Get<LevelSelect>("Level1");
			Assert.Equal("Unlocked", Session.Get<Image>("Level2").sprite.name);
			Assert.Equal("Locked", Session.Get<Image>("Level3").sprite.name);
			Assert.True(first.StarsParent.transform.GetChild(0).gameObject.activeSelf);
			// The pattern allows one or two digits with no leading zero, so any value from 1% to
			// 99%. One kill among several missiles gives a partial share.
			Assert.Matches("^[1-9][0-9]?%$", first.PercentText.text);
			_session.Restart();
		}
	}

	[Fact]
	public void TheLeaderboardOpensAfterSignInAndGetsTheScoreAtGameOver()
	{
		Assert.True(Session.Get<Button>("LeaderBoard").interactable);
		// This level ends with no kills, so 0 is reported. Its board id is one above the level
		// index: index 2 gives LEADERBOARD_ID_3, as index 0 gave LEADERBOARD_ID_1.
		_session.PlayLevel(2);
		_session.Until(() => _session.Printed.Contains("Game Over"));
		Assert.Contains("Social: reported 0 to LEADERBOARD_ID_3", _session.Printed);
		Player.Call("LeaderBoard", "OpenScoresView");
		Assert.Contains("Social: showing the leaderboards", _session.Printed);
	}

	[Fact]
	public void TheReplayRecordsTheLevelWithItsPausesAndMetadata()
	{
		Assert.True(Session.Get<Button>("Replay").interactable);
		_session.PlayLevel(0);
		// Each recorder line carries its recording and paused flags, and the pause toggles are
		// expected to flip only the paused flag.
		Assert.Contains("Everyplay: recording (recording True", _session.Printed);
		Player.Call("GameView", "Pause");
		Assert.Contains("Everyplay: paused (recording True, paused True)", _session.Printed);
		Player.Call("GameView", "Pause");
		Assert.Contains("Everyplay: resumed (recording True, paused False)", _session.Printed);
		Player.Call("GameView", "LevelSelect");
		Assert.Contains("stopped, score=0, percent=0, song_artist=Placeholder, song_title=First Steps", _session.Printed);
		Player.Call("Replay", "ShowLastReplay");
		Assert.Contains("Everyplay: showing the last replay", _session.Printed);
	}

	[Fact]
	public void RemoveAdsStaysUnpaidUntilARecordedPurchaseHidesIt()
	{
		// Without a recorded purchase, both buying and restoring leave the store unpaid, and the
		// button stays.
		Player.Call("InApp", "BuyRemoveAds");
		Player.Call("InApp", "RestorePurchases");
		Assert.Contains("started, unpaid", _session.Printed);
		Assert.True(Session.Shown("RemoveAds"));

		Unibiller.RecordPurchase(StoreBundleIds.RemoveAds);
		_session.Restart();
		Assert.False(Session.Shown("RemoveAds"));
		// Purchases are recorded through Unibiller's static calls. Clearing them keeps this one
		// from reaching later tests.
		Unibiller.clearTransactions();
	}

	[Fact]
	public void BragPostsTheLevelAndScore()
	{
		_session.PlayLevel(0);
		Player.Hit(0.15f);
		Player.Call("ShareStory", "Brag");
		// Level index 0 is posted as "level 1", together with the 20 points of one Perfect kill.
		Assert.Contains("FB: posted I am defending the city at level 1 | I reached level 1 with 20 points", _session.Printed);
	}

	[Fact]
	public void LabelsAreTranslatedAndAnimatedTextsFollowTheirProgress()
	{
		Assert.Equal("Defend\nthe city", Session.Text("Title"));
		// The first line holds 28 characters. At 0.25 it shows its first 14 of them, "Missiles fly
		// i", with two more characters after them, making a length of 16, while the second line is
		// still empty. At 0.5 the first line is whole.
		Player.Set("TypeWriters", "Progress", "0.25");
		Player.Frame();
		Assert.StartsWith("Missiles fly i", Session.Text("Line1"));
		Assert.Equal(16, Session.Text("Line1").Length);
		Assert.Equal(string.Empty, Session.Text("Line2"));
		Player.Set("TypeWriters", "Progress", "0.5");
		Player.Frame();
		Assert.Equal("Missiles fly in\non the beat.", Session.Text("Line1"));

		// Both sums show their target times progress: 900 × 0.5 = 450 and 80 × 0.5 = 40%.
		Player.Set("ScoreSum", "Score", "900");
		Player.Set("ScoreSum", "Progress", "0.5");
		Player.Set("PercentSum", "Percent", "80");
		Player.Set("PercentSum", "Progress", "0.5");
		Player.Frame();
		Assert.Equal("450", Session.Text("ScoreSum"));
		Assert.Equal("40%", Session.Text("PercentSum"));

		var single = new GameObject("Single");
		var line = new GameObject("Line");
		line.transform.parent = single.transform;
		line.AddComponent<Text>();
		var writer = line.AddComponent<TypeWriter>();
		// With a single child line, a progress of 0.25 on the group is expected to give the child
		// 0.5 after one frame.
		single.AddComponent<MultipleTypeWriter>().Progress = 0.25f;
		Player.Frame();
		Assert.Equal(0.5f, writer.Progress);
	}

	[Fact]
	public void AnalyticsLogTheScreensAndTheGameEvents()
	{
		Player.Call("GameView", "LevelSelect");
		Player.Call("Level1", "Click");
		Player.Frame();
		Player.Call("Tutorial", "FinishTutorial");
		Player.Hit(0.15f);
		// This waits for a city hit so that the "Hit City" event has been logged.
		_session.Until(() => Session.Get<Slider>("Health").value < 10);
		Player.Call("GameView", "Pause");
		foreach (var logged in new[] {"screen: Main Menu", "screen: Tutorial", "screen: Game", "event: Game / Hit Missile", "event: Game / Hit City", "screen: Pause"})
			Assert.Contains("Analytics " + logged, _session.Printed);
	}

	[Fact]
	public void TiltLodLogoAndMenuFollowTheirInputs()
	{
		// Tilting for 3 s is expected to turn GameCamera to 2° about y. The check compares the
		// quaternion's y and w parts to three decimals.
		Player.Tilt(0.5f, 0.5f);
		Player.Wait(3);
		var rotation = Player.Find("GameCamera").transform.rotation;
		var expected = Quaternion.Euler(0, 2, 0);
		Assert.Equal(expected.y, rotation.y, 3);
		Assert.Equal(expected.w, rotation.w, 3);
		Assert.True(Player.Find("GameCamera").GetComponent<ParallaxCity>() != null);

		Assert.Equal(600, Shader.globalMaximumLOD);
		// After 330 frames of 1/30 s, that is 11 s, the global shader LOD is expected to drop from
		// 600 to 400.
		for (int frame = 0; frame < 30*11; frame++)
			Engine.Frame(1/30f);
		Assert.Equal(400, Shader.globalMaximumLOD);

		Assert.Null(Session.Get<Animator>("Logo").currentState);
		// The logo's animator has no state until the logo is hidden and shown again, and it enters
		// "Logo" after one frame.
		Player.Call("Logo", "SetActive", "false");
		Player.Call("Logo", "SetActive", "true");
		Player.Frame();
		Assert.Equal("Logo", Session.Get<Animator>("Logo").currentState);

		Player.Call("GameView", "LevelSelect");
		Assert.False(Session.Shown("MainMenu"));
	}
}
