// Stand-in for the UnityEngine runtime, not a rebuilt engine: game objects with components, scenes
// loaded by name, the frame loop with Awake, OnEnable, Start, Update and coroutines, and the time,
// input, screen, logging and resources that the game's scripts read. The host drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string _name;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var component in Engine.Components())
			{
				if (component is T && component.gameObject.activeInHierarchy)
					return (T)(Object)component;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so setting it calls neither OnEnable nor OnDisable, which setting
		/// Unity's enabled property does.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour Owner;
		internal IEnumerator Routine;
		internal float Wait;
		internal int Frame;
	}

	public class WaitForSeconds
	{
		internal readonly float Seconds;

		public WaitForSeconds(float seconds)
		{
			Seconds = seconds;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool Awoken;
		internal bool Started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
				return null;
			var coroutine = new Coroutine { Owner = this, Routine = routine, Frame = Time.frameCount };
			Engine.Step(coroutine);
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> Components = new List<Component>();
		private bool _activeSelf = true;

		public string tag;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform {gameObject = this};
			Components.Add(transform);
			Engine.Roots.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Deactivating calls no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			var wasActive = activeInHierarchy;
			_activeSelf = value;
			if (!wasActive && activeInHierarchy && !Engine.Loading)
				Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			component.gameObject = this;
			Components.Add(component);
			if (!Engine.Loading && activeInHierarchy && component is MonoBehaviour)
				Engine.Wake((MonoBehaviour)(Component)component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (var component in Components)
			{
				if (component is T)
					return (T)(object)component;
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var result = new List<T>();
			foreach (var component in Components)
			{
				if (component is T)
					result.Add((T)(object)component);
			}
			return result.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			var result = new List<T>();
			foreach (var gameObject in Engine.Hierarchy(this))
			{
				if (gameObject.activeInHierarchy)
					result.AddRange(gameObject.GetComponents<T>());
			}
			return result.ToArray();
		}

		public static GameObject Find(string name)
		{
			foreach (var gameObject in Engine.Hierarchy())
			{
				if (gameObject.name == name && gameObject.activeInHierarchy)
					return gameObject;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null here, while Unity throws for a tag missing from its
		/// tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var gameObject in Engine.Hierarchy())
			{
				if (gameObject.tag == tag && gameObject.activeInHierarchy)
					return gameObject;
			}
			return null;
		}
	}

	public class Transform : Component
	{
		private readonly List<Transform> _children = new List<Transform>();
		private Transform _parent;

		/// <summary>
		/// A world position stored on its own, so moving a parent never moves its children, which
		/// in Unity follow it.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
					_parent._children.Remove(this);
				else
					Engine.Roots.Remove(gameObject);
				_parent = value;
				if (_parent != null)
					_parent._children.Add(this);
				else
					Engine.Roots.Add(gameObject);
			}
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}

		/// <summary>
		/// Matches direct children by exact name only, while Unity's Find also takes
		/// slash-separated paths.
		/// </summary>
		public Transform Find(string name)
		{
			foreach (var child in _children)
			{
				if (child.name == name)
					return child;
			}
			return null;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public void Translate(Vector3 translation)
		{
			position += rotation*translation;
		}
	}

	public class RectTransform : Component
	{
		public Vector2 anchoredPosition;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public static class Input
	{
		private static bool _pressed;

		public static Vector3 mousePosition;
		public static Vector3 acceleration;

		public static bool GetMouseButtonDown(int button)
		{
			// Only button 0 can report a press, while Unity also reports the right and middle
			// buttons.
			return button == 0 && _pressed;
		}

		/// <summary>
		/// Host side: a touch at a screen point, seen by this frame's scripts and cleared after it.
		/// </summary>
		public static void Press(Vector3 position)
		{
			mousePosition = position;
			_pressed = true;
		}

		internal static void EndFrame()
		{
			_pressed = false;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, while Unity reports the real window or device size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Shader
	{
		public static int globalMaximumLOD;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-save");

		/// <summary>
		/// As in the engine, the scene is replaced at the end of the current frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Engine.PendingLevel = name;
		}
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".wav");
			// Only AudioClips load, from .wav files beside the program, and any other type gives
			// null, while Unity's Resources loads any asset type.
			if (typeof(T) != typeof(AudioClip) || !File.Exists(file))
				return null;
			return (T)(Object)AudioClip.FromWave(path, File.ReadAllBytes(file));
		}
	}

	/// <summary>
	/// The host's side of the engine: scenes registered by name and loaded, and one frame played a call.
	/// </summary>
	public static class Engine
	{
		private static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();
		private static List<Coroutine> _coroutines = new List<Coroutine>();
		internal static List<GameObject> Roots = new List<GameObject>();
		internal static bool Loading;
		internal static string PendingLevel;

		public static void RegisterLevel(string name, Action build)
		{
			Levels[name] = build;
		}

		/// <summary>
		/// Replaces the scene's objects with the named scene's, runs Awake and OnEnable on the active
		/// ones, and then lets each composition root install its bindings and inject the scene.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Application.loadedLevelName = name;
			Roots = new List<GameObject>();
			_coroutines = new List<Coroutine>();
			Loading = true;
			Levels[name]();
			Loading = false;
			foreach (var root in Roots.ToArray())
			{
				if (root.activeInHierarchy)
					Wake(root);
			}
			foreach (var component in Components())
			{
				if (component is Zenject.CompositionRoot)
					((Zenject.CompositionRoot)component).Compose();
			}
		}

		public static void Frame(float deltaTime)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime*Time.timeScale;
			var behaviours = new List<MonoBehaviour>();
			foreach (var component in Components())
			{
				if (component is MonoBehaviour)
					behaviours.Add((MonoBehaviour)component);
			}
			foreach (var behaviour in behaviours)
			{
				if (Runs(behaviour) && !behaviour.Started)
				{
					behaviour.Started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (var behaviour in behaviours)
			{
				if (Runs(behaviour) && behaviour.Started)
					Call(behaviour, "Update");
			}
			foreach (var coroutine in _coroutines.ToArray())
			{
				if (coroutine.Frame == Time.frameCount || coroutine.Owner == null)
					continue;
				coroutine.Wait -= Time.deltaTime;
				if (coroutine.Wait <= 0 || !coroutine.Owner.gameObject.activeInHierarchy)
					Step(coroutine);
			}
			foreach (var component in Components())
			{
				if (component is AudioSource)
					((AudioSource)component).Advance(deltaTime);
			}
			Input.EndFrame();
			if (PendingLevel != null)
			{
				var level = PendingLevel;
				PendingLevel = null;
				LoadLevel(level);
			}
		}

		/// <summary>
		/// Every game object of the scene, or of one object's subtree, parents before their children.
		/// </summary>
		public static List<GameObject> Hierarchy(GameObject top = null)
		{
			var result = new List<GameObject>();
			var tops = top == null ? Roots.ToArray() : new[] {top};
			foreach (var gameObject in tops)
				AddSubtree(gameObject, result);
			return result;
		}

		private static void AddSubtree(GameObject gameObject, List<GameObject> result)
		{
			result.Add(gameObject);
			for (int i = 0; i < gameObject.transform.childCount; i++)
				AddSubtree(gameObject.transform.GetChild(i).gameObject, result);
		}

		internal static List<Component> Components()
		{
			var result = new List<Component>();
			foreach (var gameObject in Hierarchy())
				result.AddRange(gameObject.Components);
			return result;
		}

		private static bool Runs(MonoBehaviour behaviour)
		{
			return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		internal static void Wake(GameObject top)
		{
			foreach (var gameObject in Hierarchy(top))
			{
				if (!gameObject.activeInHierarchy)
					continue;
				foreach (var component in gameObject.Components.ToArray())
				{
					if (component is MonoBehaviour)
						Wake((MonoBehaviour)component);
				}
			}
		}

		internal static void Wake(MonoBehaviour behaviour)
		{
			if (!behaviour.Awoken)
			{
				behaviour.Awoken = true;
				Call(behaviour, "Awake");
			}
			if (behaviour.enabled)
				Call(behaviour, "OnEnable");
		}

		private static void Call(MonoBehaviour behaviour, string message)
		{
			var method = behaviour.GetType().GetMethod(message,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
				method.Invoke(behaviour, null);
		}

		internal static void Step(Coroutine coroutine)
		{
			if (!coroutine.Owner.gameObject.activeInHierarchy || !coroutine.Routine.MoveNext() || coroutine.Owner == null)
			{
				coroutine.Owner = null;
				_coroutines.Remove(coroutine);
				return;
			}
			// Any yielded value other than WaitForSeconds waits one frame, while in Unity yielding
			// a Coroutine waits for that coroutine to finish.
			var wait = coroutine.Routine.Current as WaitForSeconds;
			coroutine.Wait = wait == null ? 0 : wait.Seconds;
			if (!_coroutines.Contains(coroutine))
				_coroutines.Add(coroutine);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var coroutine in _coroutines.ToArray())
			{
				if (coroutine.Owner == owner)
				{
					coroutine.Owner = null;
					_coroutines.Remove(coroutine);
				}
			}
		}
	}
}
