using System;
using System.IO;
using Assets.RhythmDefense.Scripts.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example's scenes played through the stand-in engine, from a fresh save folder.
/// </summary>
public class Session
{
	private readonly StringWriter _output = new StringWriter();
	public readonly Player Player;

	public Session()
	{
		Fresh();
		Player = new Player(_output);
		Restart();
	}

	/// <summary>
	/// Starts the game again, keeping the save folder, as a new run of the app would.
	/// </summary>
	public void Restart()
	{
		Player.Start();
		Player.Frame();
		Player.Frame();
	}

	public string Printed
	{
		get { return _output.ToString(); }
	}

	public static T Get<T>(string name)
	{
		return Player.Find(name).GetComponent<T>();
	}

	public static string Text(string name)
	{
		return Get<Text>(name).text;
	}

	public static bool Shown(string name)
	{
		return Player.Find(name).activeInHierarchy;
	}

	/// <summary>
	/// Plays the frames until the condition holds, a minute at the most.
	/// </summary>
	public void Until(Func<bool> condition)
	{
		for (int frame = 0; !condition(); frame++)
		{
			Assert.True(frame < 60*Player.FramesPerSecond, "waited a minute");
			Player.Frame();
		}
	}

	public static int ShownMarker()
	{
		for (int i = 0; i < Scenes.MissileCount; i++)
		{
			if (Player.Marker(i).activeSelf)
				return i;
		}
		return -1;
	}

	public static AudioSource Song
	{
		get { return Get<AudioSource>("GameView"); }
	}

	/// <summary>
	/// Starts a level, with the tutorial finished when it opens.
	/// </summary>
	public void PlayLevel(int level)
	{
		Player.Call("GameView", "Play", level.ToString());
		Player.Frame();
		if (!Song.isPlaying)
			Player.Call("Tutorial", "FinishTutorial");
	}

	/// <summary>
	/// A new save folder, a fixed seed and the engine's defaults that scenes leave changed.
	/// </summary>
	public static string Logged(Action action)
	{
		var console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	public static void Fresh()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		UnityEngine.Random.seed = 1;
		Time.timeScale = 1;
		Input.acceleration = Vector3.zero;
	}

	/// <summary>
	/// The bindings of the game's own installer, outside a scene.
	/// </summary>
	public static DiContainer Install()
	{
		Fresh();
		var installer = new GameObject("Installer").AddComponent<GameInstaller>();
		installer.Container = new DiContainer();
		installer.InstallBindings();
		return installer.Container;
	}
}
