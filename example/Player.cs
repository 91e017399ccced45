/*
 * Runs the registered scenes through Engine one 1/60 s frame at a time and carries out the
 * player's actions, each inside Step, which sends Console output into a private log while the
 * action runs and then calls Report. Report prints the collected log lines with a time stamp,
 * folding consecutive repeats. It then compares a fresh snapshot of visibility, UI values, line
 * points, camera rotations and global settings against the previous one and lists audio sources
 * that started or stopped. After a scene load, the baseline is the visibility that the
 * Scenes.Register callback captured right after the scene was built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;

/// <summary>
/// Plays the scenes as the engine would, 60 frames a simulated second, does what the player does,
/// and after each step prints what changed on the screen and what the game logged.
/// </summary>
public class Player
{
	/// <summary>
	/// Each Frame advances the engine by 1/60 s, and Wait turns seconds into whole frames:
	/// Wait(0.51) gives 30.6, rounded to 31 frames.
	/// </summary>
	public const int FramesPerSecond = 60;

	private readonly TextWriter _output;
	/// <summary>
	/// Collects everything written to Console during a step; Report splits it into lines and then
	/// empties it for the next step.
	/// </summary>
	private readonly StringWriter _log = new StringWriter();
	/// <summary>
	/// The previous snapshot, keyed by object path or by path plus property; Report prints only the
	/// entries that differ from it.
	/// </summary>
	private Dictionary<string, string> _shown = new Dictionary<string, string>();
	/// <summary>
	/// Filled by the Scenes.Register callback once a scene's objects exist but before its scripts
	/// run, so changes the scripts make while the scene loads still show up as changes.
	/// </summary>
	private Dictionary<string, string> _built;
	/// <summary>
	/// The playback time of each source that was playing at the last report; a smaller time now
	/// means the sound started over.
	/// </summary>
	private readonly Dictionary<AudioSource, float> _playing = new Dictionary<AudioSource, float>();
	private readonly Dictionary<AudioSource, AudioClip> _clips = new Dictionary<AudioSource, AudioClip>();
	private GameObject _scene;
	/// <summary>
	/// Together with _repeats, folds runs of identical log lines, even across steps, until
	/// EndRepeats prints the count.
	/// </summary>
	private string _lastLog;
	private int _repeats;
	/// <summary>
	/// Frame count behind Clock: 90 frames give 1.50 s in the stamp.
	/// </summary>
	private int _frames;

	public Player(TextWriter output)
	{
		_output = output;
		// Registering in the constructor ensures the callback is in place before Start loads the
		// first level.
		Scenes.Register(() => _built = Visibility());
	}

	public float Clock
	{
		get { return (float) _frames/FramesPerSecond; }
	}

	public void Start()
	{
		Step(() => Engine.LoadLevel("Start"));
	}

	public void Wait(float seconds)
	{
		// A zero or negative duration rounds to no frames, so nothing is reported.
		for (int i = Mathf.RoundToInt(seconds*FramesPerSecond); i > 0; i--)
			Frame();
	}

	public void Frame()
	{
		// Counted before the step, so its report is stamped with the time at the end of that
		// frame.
		_frames++;
		Step(() => Engine.Frame(1f/FramesPerSecond));
	}

	/// <summary>
	/// A touch at the screen point that MissileView's own conversion (the game camera's world point,
	/// halved) maps onto marker N.
	/// </summary>
	public void Tap(int index)
	{
		var camera = GameObject.FindGameObjectWithTag("GameCamera").GetComponent<Camera>();
		// Doubling the marker's position undoes MissileView's halving, so the press lands on the
		// marker; the following Frame lets the scripts see it.
		Input.Press(camera.WorldToScreenPoint(Marker(index).transform.position*2));
		Frame();
	}

	/// <summary>
	/// Plays until a shown marker turns red, then the given seconds more, then touches it.
	/// </summary>
	public void Hit(float delay)
	{
		// RedMarker gives -1 while no shown marker is red; after 3600 frames (60 s) the loop gives
		// up without tapping.
		for (int frame = 0; RedMarker() < 0; frame++)
		{
			if (frame == 60*FramesPerSecond)
			{
				_output.WriteLine("no marker turned red in a minute");
				return;
			}
			Frame();
		}
		var index = RedMarker();
		Wait(delay);
		Tap(index);
	}

	/// <summary>
	/// What a button, an animation event or an inspector OnClick does: calls a public method of one
	/// of the object's scripts, or SetActive on the object.
	/// </summary>
	public void Call(string objectName, string method, params string[] arguments)
	{
		var target = Find(objectName);
		var button = target.GetComponent<Button>();
		// A disabled button swallows the click, as in the UI, and no step runs.
		if (button != null && !button.interactable)
		{
			_output.WriteLine("{0} is not interactable: nothing happens", objectName);
			return;
		}
		// SetActive belongs to the GameObject rather than to a script, so it is handled here;
		// bool.Parse accepts "true" or "True".
		if (method == "SetActive")
		{
			Step(() => target.SetActive(bool.Parse(arguments[0])));
			return;
		}
		foreach (var component in target.GetComponents<MonoBehaviour>())
		{
			// The first public method, in component order, with a matching name and argument count
			// wins; overloads with the same count are not told apart.
			foreach (var found in component.GetType().GetMethods())
			{
				var parameters = found.GetParameters();
				if (found.Name != method || parameters.Length != arguments.Length)
					continue;
				var values = new object[arguments.Length];
				for (int i = 0; i < values.Length; i++)
					values[i] = Convert.ChangeType(arguments[i], parameters[i].ParameterType, CultureInfo.InvariantCulture);
				Step(() => found.Invoke(component, values));
				return;
			}
		}
		// An ArgumentException, which Program prints before going on to the next line.
		throw new ArgumentException(objectName + " has no method " + method);
	}

	/// <summary>
	/// What an animation curve does to a public field.
	/// </summary>
	public void Set(string objectName, string fieldName, string value)
	{
		// This runs outside Step, so the new value shows up only in the report of a later step.
		foreach (var component in Find(objectName).GetComponents<Component>())
		{
			var field = component.GetType().GetField(fieldName);
			if (field == null)
				continue;
			field.SetValue(component, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
			return;
		}
		throw new ArgumentException(objectName + " has no field " + fieldName);
	}

	public void Tilt(float x, float y)
	{
		// No step runs here; scripts read the new acceleration on the following frames.
		Input.acceleration = new Vector3(x, y, 0);
	}

	public static GameObject Find(string name)
	{
		// Names need not be unique (each missile has two "Smoke" objects), so the first one in
		// hierarchy order is returned.
		foreach (var gameObject in Engine.Hierarchy())
		{
			if (gameObject.name == name)
				return gameObject;
		}
		throw new ArgumentException("No object is named " + name);
	}

	public static GameObject Marker(int index)
	{
		// Marker(3) is the child "Marker" of "Missile3".
		return Find("Missile" + index).transform.Find("Marker").gameObject;
	}

	private static int RedMarker()
	{
		for (int i = 0; i < Scenes.MissileCount; i++)
		{
			var marker = Marker(i);
			// A marker counts as red when its green channel is zero, the same test Snapshot uses
			// for "colour".
			if (marker.activeInHierarchy && marker.GetComponent<tk2dSpriteAnimator>().Sprite.color.g == 0)
				return i;
		}
		return -1;
	}

	private void Step(Action action)
	{
		var console = Console.Out;
		// The finally block restores the console even if the action throws; the exception then
		// propagates and Report is skipped.
		Console.SetOut(_log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		Report();
	}

	private void Report()
	{
		// Clock 1.5 gives "[  1.50] ".
		var stamp = string.Format(CultureInfo.InvariantCulture, "[{0,6:0.00}] ", Clock);
		foreach (var line in _log.ToString().Split(new[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries))
		{
			if (line == _lastLog)
			{
				_repeats++;
				continue;
			}
			EndRepeats();
			_lastLog = line;
			_output.WriteLine(stamp + "log: " + line);
		}
		_log.GetStringBuilder().Clear();

		var roots = Engine.Hierarchy();
		// A new scene is recognised when the first object of the hierarchy differs from the one
		// seen before.
		var newScene = roots.Count > 0 && roots[0] != _scene;
		if (newScene)
		{
			_scene = roots[0];
			_shown = _built;
			_output.WriteLine(stamp + "scene loaded: " + Application.loadedLevelName);
		}
		var shown = Snapshot();
		foreach (var pair in shown)
		{
			string before;
			// A known key is printed when its value changed. A new key is printed unless it is a
			// shown or hidden entry right after a load, so a freshly loaded scene lists only what
			// its scripts changed. Keys that vanished print nothing.
			if (_shown.TryGetValue(pair.Key, out before) ? before != pair.Value : !(newScene && (pair.Value == "shown" || pair.Value == "hidden")))
				_output.WriteLine(stamp + pair.Key + " " + pair.Value);
		}
		_shown = shown;
		foreach (var sound in Sounds())
			_output.WriteLine(stamp + sound);
	}

	/// <summary>
	/// Says how often the last log line came again since it was printed.
	/// </summary>
	public void EndRepeats()
	{
		if (_repeats > 0)
			_output.WriteLine("         (log: {0}, {1} more times)", _lastLog, _repeats);
		_repeats = 0;
	}

	/// <summary>
	/// Whether each object of the scene is shown or hidden.
	/// </summary>
	private static Dictionary<string, string> Visibility()
	{
		var shown = new Dictionary<string, string>();
		foreach (var gameObject in Engine.Hierarchy())
			shown[PathOf(gameObject)] = gameObject.activeSelf ? "shown" : "hidden";
		return shown;
	}

	private static Dictionary<string, string> Snapshot()
	{
		var shown = Visibility();
		shown["Shader LOD"] = Shader.globalMaximumLOD.ToString();
		shown["Frame rate"] = Application.targetFrameRate.ToString();
		var line = VectorLine.Drawn;
		shown["Line"] = line == null ? "hidden" : "shown";
		if (line != null)
			shown["Line points"] = Points(line);
		foreach (var gameObject in Engine.Hierarchy())
		{
			// Properties are only read for objects active in the hierarchy, so hiding an object
			// drops its keys silently instead of printing them.
			if (!gameObject.activeInHierarchy)
				continue;
			var path = PathOf(gameObject);
			var text = gameObject.GetComponent<Text>();
			if (text != null)
				shown[path + " text"] = "\"" + text.text.Replace("\n", "\\n") + "\"";
			var slider = gameObject.GetComponent<Slider>();
			if (slider != null)
				shown[path + " value"] = slider.value.ToString(CultureInfo.InvariantCulture);
			var button = gameObject.GetComponent<Button>();
			if (button != null)
				shown[path + " button"] = button.interactable ? "enabled" : "disabled";
			var image = gameObject.GetComponent<Image>();
			if (image != null && image.sprite != null)
				shown[path + " sprite"] = image.sprite.name;
			var sprite = gameObject.GetComponent<tk2dSpriteAnimator>();
			if (sprite != null)
				shown[path + " colour"] = sprite.Sprite.color.g == 0 ? "red" : "white";
			var animator = gameObject.GetComponent<Animator>();
			if (animator != null && animator.currentState != null)
				shown[path + " animator plays"] = animator.currentState;
			// The multiplier key exists only while the value is above zero; when it drops to zero
			// the key is just omitted.
			if (animator != null && animator.GetInteger("Multiplier") > 0)
				shown[path + " multiplier"] = "x" + animator.GetInteger("Multiplier");
			if (gameObject.GetComponent<Camera>() != null)
				shown[path + " rotation"] = Degrees(gameObject.transform.rotation);
		}
		return shown;
	}

	/// <summary>
	/// The screen points that a line draws, from its start.
	/// </summary>
	private static string Points(VectorLine line)
	{
		var points = new List<string>();
		// Points before drawStart are left out; coordinates are rounded to whole pixels.
		for (int i = line.drawStart; i < line.points2.Length; i++)
			points.Add(string.Format("({0}, {1})", Mathf.RoundToInt(line.points2[i].x), Mathf.RoundToInt(line.points2[i].y)));
		return string.Join(" ", points.ToArray());
	}

	/// <summary>
	/// A rotation as the whole degrees about x, y and z that Quaternion.Euler takes.
	/// </summary>
	private static string Degrees(Quaternion q)
	{
		// Identity (0, 0, 0, 1) gives (0, 0, 0); a 90° turn about z, (0, 0, 0.7071, 0.7071), gives
		// x = asin(0) = 0, y = atan2(0, 1) = 0 and z = atan2(1, 0) = 90.
		var x = Math.Asin(2*(q.w*q.x - q.y*q.z));
		var y = Math.Atan2(2*(q.w*q.y + q.x*q.z), 1 - 2*(q.x*q.x + q.y*q.y));
		var z = Math.Atan2(2*(q.w*q.z + q.x*q.y), 1 - 2*(q.x*q.x + q.z*q.z));
		return string.Format("({0}, {1}, {2})", Mathf.RoundToInt((float) (x*180/Math.PI)),
			Mathf.RoundToInt((float) (y*180/Math.PI)), Mathf.RoundToInt((float) (z*180/Math.PI)));
	}

	private List<string> Sounds()
	{
		var sounds = new List<string>();
		foreach (var gameObject in Engine.Hierarchy())
		{
			foreach (var source in gameObject.GetComponents<AudioSource>())
			{
				float time;
				var wasPlaying = _playing.TryGetValue(source, out time);
				AudioClip clip;
				_clips.TryGetValue(source, out clip);
				// A playing source is reported when it was not playing at the last report, when
				// its time went back (for example 1.2 s then 0.1 s) or when its clip changed.
				if (source.isPlaying && (!wasPlaying || source.time < time || source.clip != clip))
					sounds.Add(PathOf(source.gameObject) + " plays " + source.clip.name);
				if (!source.isPlaying && wasPlaying)
					sounds.Add(PathOf(source.gameObject) + " stops");
				if (source.isPlaying)
					_playing[source] = source.time;
				else
					_playing.Remove(source);
				_clips[source] = source.clip;
			}
		}
		return sounds;
	}

	private static string PathOf(GameObject gameObject)
	{
		var path = gameObject.name;
		// Gives paths such as "Canvas/HUD/Score" by walking up the parents.
		for (var parent = gameObject.transform.parent; parent != null; parent = parent.parent)
			path = parent.name + "/" + path;
		return path;
	}
}
