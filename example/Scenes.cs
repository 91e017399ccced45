/*
 * Builds the "Start" and "Game" scenes in code when Engine loads them, then runs the registered
 * callback. The game scene gets its composition root with a GameInstaller, eight missiles in a row
 * with markers, hit texts, HUD, menus, level buttons, tutorial and services. Every field the
 * scripts read is assigned here, and objects are parented so that paths such as "Canvas/HUD/Score"
 * appear in reports. A single "Effect" clip is shared by most sounds.
 */
using System;
using Assets._BeatDefense.Scripts.Game.Scores;
using Assets.RhythmDefense.Scripts;
using Assets.RhythmDefense.Scripts.Beat;
using Assets.RhythmDefense.Scripts.Game;
using Assets.RhythmDefense.Scripts.Game.GameEvents;
using Assets.RhythmDefense.Scripts.Game.Missiles;
using Assets.RhythmDefense.Scripts.Game.UI;
using Assets.RhythmDefense.Scripts.Localization;
using Assets.RhythmDefense.Scripts.ParallaxCity;
using Assets.RhythmDefense.Scripts.UI;
using CodeStage.AdvancedFPSCounter;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// The game's two scenes, built in code with what the scripts look up: "Start", which loads "Game",
/// and "Game". Art is left out; sounds are the silent placeholders under Assets/Resources.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The number of missiles and of hit texts per rating; Player.RedMarker scans this many
	/// markers.
	/// </summary>
	public const int MissileCount = 8;
	/// <summary>
	/// Markers sit at y = 70 and x = (index - 3.5) * 24, so missile 0 is at -84 and missile 7 at
	/// 84.
	/// </summary>
	public const float MarkerHeight = 70;
	public const float MarkerSpacing = 24;

	/// <summary>
	/// Registers the scenes; built is called once a scene's objects are made, before its scripts run.
	/// </summary>
	public static void Register(Action built)
	{
		// The callback runs after the objects are made, inside the level-load action.
		Engine.RegisterLevel("Start", () => { BuildStart(); built(); });
		Engine.RegisterLevel("Game", () => { BuildGame(); built(); });
	}

	private static void BuildStart()
	{
		var start = new GameObject("Start");
		start.AddComponent<SkipEmptyScene>();
		start.AddComponent<SetFPS>();
	}

	private static void BuildGame()
	{
		var effect = Resources.Load<AudioClip>("Effect");

		var compositionRoot = new GameObject("SceneCompositionRoot");
		// Both components live on one object, and the GameInstaller is the root's only installer.
		compositionRoot.AddComponent<CompositionRoot>().Installers = new MonoInstaller[] {compositionRoot.AddComponent<GameInstaller>()};

		var gameView = new GameObject("GameView");
		var view = gameView.AddComponent<GameView>();
		// All three levels use the same "Song" resource; BeatView loads the clip by FileName and
		// takes its BPM from here.
		view.Levels = new[]
		{
			new Song {BPM = 120, MinDifficulty = 0, MaxDifficulty = 1, FileName = "Song", Name = "First Steps", Artist = "Placeholder", Album = "Silence"},
			new Song {BPM = 120, MinDifficulty = 2, MaxDifficulty = 4, FileName = "Song", Name = "Middle Ground", Artist = "Placeholder", Album = "Silence"},
			new Song {BPM = 140, MinDifficulty = 5, MaxDifficulty = 7, FileName = "Song", Name = "Last Stand", Artist = "Placeholder", Album = "Silence"}
		};
		view.PauseMenu = Make("PauseMenu", gameView, false);
		view.Loading = Make("Loading", gameView, false);
		// BeatView gets this source through GetComponent, so both must be on the same object.
		gameView.AddComponent<AudioSource>();
		gameView.AddComponent<BeatView>();

		var gameCamera = Make("GameCamera", null);
		// Player.Tap finds the camera by this tag.
		gameCamera.tag = "GameCamera";
		gameCamera.transform.position = new Vector3(0, 0, -10);
		gameCamera.AddComponent<Camera>().orthographicSize = 160;
		gameCamera.AddComponent<ParallaxCity>();
		var spriteCamera = Make("tk2dCamera", null);
		spriteCamera.transform.position = new Vector3(0, 60, -10);
		spriteCamera.AddComponent<Camera>().orthographicSize = 80;
		spriteCamera.AddComponent<tk2dCamera>();
		Make("UICamera", null).AddComponent<Camera>();
		var canvas = Make("Canvas", null);
		canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1280, 720);

		// Three groups of eight texts, named like "Perfect3" and reading "Perfect!".
		var hitTexts = Make("HitTexts", canvas);
		foreach (var rating in new[] {"Perfect", "Ok", "Poor"})
		{
			var group = Make(rating, hitTexts);
			for (int i = 0; i < MissileCount; i++)
			{
				var text = Make(rating + i, group);
				text.AddComponent<RectTransform>();
				text.AddComponent<Text>().text = rating + "!";
			}
		}

		var missiles = Make("Missiles", null);
		missiles.AddComponent<MissileLineView>();
		for (int i = 0; i < MissileCount; i++)
			MakeMissile(missiles, i, effect);

		var hud = Make("HUD", canvas);
		var score = Make("Score", hud);
		score.AddComponent<Text>();
		score.AddComponent<ScoreView>().Animator = score.AddComponent<Animator>();
		var hits = Make("Hits", hud);
		hits.AddComponent<AudioSource>().clip = effect;
		var hitsView = hits.AddComponent<HitsView>();
		hitsView.HealthSlider = Make("Health", hits).AddComponent<Slider>();
		// The health slider starts at 10.
		hitsView.HealthSlider.value = 10;
		hitsView.Hit1 = Make("Hit1", hits);
		hitsView.Hit2 = Make("Hit2", hits);
		hitsView.Hit3 = Make("Hit3", hits);
		var scoreSum = Make("ScoreSum", hud);
		scoreSum.AddComponent<Text>();
		scoreSum.AddComponent<AnimateScoreSum>();
		var percentSum = Make("PercentSum", hud);
		percentSum.AddComponent<Text>();
		percentSum.AddComponent<AnimatePercentSum>();

		var mainMenu = Make("MainMenu", canvas);
		mainMenu.AddComponent<DisableOnGameStatusChange>().ExpectedStatus = Status.MainMenu;
		var logo = Make("Logo", mainMenu);
		logo.AddComponent<Animator>();
		logo.AddComponent<SkipMainMenuAnimationStart>();
		var title = Make("Title", mainMenu);
		title.AddComponent<Text>();
		title.AddComponent<TranslateLabel>().LocalizationKey = "title";

		var levelSelect = Make("LevelSelect", canvas);
		for (int i = 0; i < view.Levels.Length; i++)
			MakeLevelButton(levelSelect, i, view);

		var music = Make("Music", null);
		music.AddComponent<AudioSource>();
		var menuMusic = music.AddComponent<MainMenuMusic>();
		menuMusic.IntroClip = Resources.Load<AudioClip>("Intro");
		menuMusic.LoopClip = Resources.Load<AudioClip>("Loop");

		var leaderBoard = Make("LeaderBoard", canvas);
		// The leaderboard's MenuText is a button on the same object.
		leaderBoard.AddComponent<LeaderBoardView>().MenuText = leaderBoard.AddComponent<Button>();
		var inApp = Make("InApp", canvas);
		var removeAds = Make("RemoveAds", inApp);
		removeAds.AddComponent<Button>();
		inApp.AddComponent<InAppView>().RemoveAdsButton = removeAds;
		var replay = Make("Replay", canvas);
		replay.AddComponent<Button>();
		replay.AddComponent<ReplayView>();
		replay.AddComponent<ReplayHideIfUnavailable>();
		Make("ShareStory", canvas).AddComponent<ShareStory>();
		Make("Facebook", null).AddComponent<InitFacebook>();

		var tutorial = Make("Tutorial", canvas);
		tutorial.AddComponent<Animator>();
		tutorial.AddComponent<AudioSource>();
		tutorial.AddComponent<Tutorial>();
		var metronome = tutorial.AddComponent<PlayTutorialMetronome>();
		// One clip fills all four tutorial sounds.
		metronome.Metronome = metronome.Explosion = metronome.MissileExplosion = metronome.Shutdown = effect;
		var typeWriters = Make("TypeWriters", tutorial);
		typeWriters.AddComponent<MultipleTypeWriter>();
		// Each typewriter gets a localization key as its final text.
		var lines = new[] {"tutorial_missiles_fly_in_on_the_beat", "tutorial_tap_each_marker_as_it_turns_red"};
		for (int i = 0; i < lines.Length; i++)
		{
			var line = Make("Line" + (i + 1), typeWriters);
			line.AddComponent<Text>();
			line.AddComponent<TypeWriter>().FinalText = lines[i];
		}

		var lod = Make("ShaderLOD", null);
		// The FPS counter sits on the same object as the manager that reads it.
		lod.AddComponent<ShaderLODManager>().FPSCounter = lod.AddComponent<AFPSCounter>();
		Make("Notifications", null).AddComponent<Notifications>();
	}

	private static void MakeMissile(GameObject missiles, int index, AudioClip effect)
	{
		var missile = Make("Missile" + index, missiles);
		missile.AddComponent<AudioSource>();
		missile.AddComponent<MeshRenderer>();
		var position = new Vector3((index - (MissileCount - 1)/2f)*MarkerSpacing, MarkerHeight, 0);
		var marker = Make("Marker", missile);
		// Only the marker is placed; "Marker 1" and the other children keep the default position.
		marker.transform.position = position;
		// A 20 by 20 collider around the marker.
		marker.AddComponent<Collider2D>().size = new Vector2(20, 20);
		marker.AddComponent<tk2dSpriteAnimator>();
		Make("Marker 1", missile).AddComponent<tk2dSpriteAnimator>();
		var body = Make("Missile Parent", missile);
		body.AddComponent<MeshRenderer>();
		var explosion = Make("Explosion", missile);
		var view = missile.AddComponent<MissileView>();
		view.MissileIndex = index;
		view.StrongClip = view.ExplosionClip = effect;
		view.ExplosionSystem = explosion.AddComponent<ParticleSystem>();
		// This "Smoke" sits under Explosion and the next one under "Missile Parent", so a lookup
		// by name returns whichever comes first.
		Make("Smoke", explosion).AddComponent<ParticleSystem>();
		view.TrailSystem = Make("Trail", body).AddComponent<ParticleSystem>();
		view.SmokeSystem = Make("Smoke", body).AddComponent<ParticleSystem>();
	}

	private static void MakeLevelButton(GameObject parent, int index, GameView view)
	{
		// Buttons are named Level1 to Level3, while LevelNumber counts from zero.
		var button = Make("Level" + (index + 1), parent);
		button.AddComponent<Image>();
		button.AddComponent<Button>();
		var level = button.AddComponent<LevelSelect>();
		level.LevelNumber = index;
		level.GameView = view;
		level.LevelNumberText = Make("Number", button).AddComponent<Text>();
		// These sprite names are what reports show as a button's "sprite".
		level.UnlockedSprite = new Sprite {name = "Unlocked"};
		level.LockedSprite = new Sprite {name = "Locked"};
		level.UnlockedColor = Color.white;
		level.LockedColor = new Color(.5f, .5f, .5f);
		level.StarsParent = Make("Stars", button);
		for (int star = 1; star <= 3; star++)
			Make("Star" + star, level.StarsParent, false);
		level.PercentText = Make("Percent", button).AddComponent<Text>();
	}

	private static GameObject Make(string name, GameObject parent, bool active = true)
	{
		var gameObject = new GameObject(name);
		if (parent != null)
			gameObject.transform.parent = parent.transform;
		gameObject.SetActive(active);
		return gameObject;
	}
}
