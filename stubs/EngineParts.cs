// Stand-in for UnityEngine's components: an orthographic camera, 2D box colliders and their raycast,
// audio clips read from placeholder WAV files and sources that play them on the host's frames,
// animators that keep their state, and plain renderers, particle systems, sprites and canvases.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// Half the height of the view in world units.
		/// </summary>
		public float orthographicSize = 5;

		private Vector3 ViewSize
		{
			get { return new Vector3(orthographicSize*2*Screen.width/Screen.height, orthographicSize*2, 1); }
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var offset = position - transform.position;
			return new Vector3(offset.x/ViewSize.x + .5f, offset.y/ViewSize.y + .5f, offset.z);
		}

		private Vector3 ViewportToWorldPoint(Vector3 position)
		{
			var size = ViewSize;
			return transform.position + new Vector3((position.x - .5f)*size.x, (position.y - .5f)*size.y, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x*Screen.width, position.y*Screen.height, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x/Screen.width, position.y/Screen.height, position.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}
	}

	/// <summary>
	/// A box of the given size centred on the object's position.
	/// </summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		internal bool Contains(Vector2 point)
		{
			var centre = transform.position;
			return Math.Abs(point.x - centre.x) <= size.x/2 && Math.Abs(point.y - centre.y) <= size.y/2;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>
		/// With a zero direction: the enabled collider, on an active object, whose box holds the point.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			var hit = new RaycastHit2D();
			foreach (var component in Engine.Components())
			{
				var collider = component as Collider2D;
				if (collider != null && collider.enabled && collider.gameObject.activeInHierarchy && collider.Contains(origin))
				{
					hit.collider = collider;
					break;
				}
			}
			return hit;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>
		/// Reads the length from a RIFF WAVE file's format and data chunks.
		/// </summary>
		internal static AudioClip FromWave(string name, byte[] wave)
		{
			int channels = 1, sampleRate = 1, bits = 8, dataSize = 0;
			for (int at = 12; at + 8 <= wave.Length; at += 8 + BitConverter.ToInt32(wave, at + 4))
			{
				var chunk = System.Text.Encoding.ASCII.GetString(wave, at, 4);
				if (chunk == "fmt ")
				{
					channels = BitConverter.ToInt16(wave, at + 10);
					sampleRate = BitConverter.ToInt32(wave, at + 12);
					bits = BitConverter.ToInt16(wave, at + 22);
				}
				if (chunk == "data")
					dataSize = BitConverter.ToInt32(wave, at + 4);
			}
			var clip = new AudioClip {name = name};
			clip.length = (float) dataSize/(sampleRate*channels*(bits/8));
			return clip;
		}
	}

	/// <summary>
	/// Plays on unscaled time and stops at the clip's end, back at time 0, unless it loops; with no
	/// clip, Play does nothing.
	/// </summary>
	public class AudioSource : Behaviour
	{
		private bool _playing;
		private bool _paused;

		public AudioClip clip;
		public bool loop;
		public float time;

		public bool isPlaying
		{
			get { return _playing && !_paused; }
		}

		public void Play()
		{
			if (clip == null)
				return;
			_playing = true;
			_paused = false;
			time = 0;
		}

		public void Stop()
		{
			_playing = false;
			_paused = false;
			time = 0;
		}

		public void Pause()
		{
			_paused = true;
		}

		public void UnPause()
		{
			_paused = false;
		}

		internal void Advance(float deltaTime)
		{
			if (!isPlaying || !gameObject.activeInHierarchy || clip == null)
				return;
			time += deltaTime;
			if (time < clip.length)
				return;
			if (loop && clip.length > 0)
				time %= clip.length;
			else
				Stop();
		}
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<string, int> _integers = new Dictionary<string, int>();

		/// <summary>
		/// The state last played.
		/// </summary>
		public string currentState { get; private set; }

		public void Play(string stateName)
		{
			currentState = stateName;
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			currentState = stateName;
		}

		public void SetInteger(string name, int value)
		{
			_integers[name] = value;
		}

		public int GetInteger(string name)
		{
			int value;
			_integers.TryGetValue(name, out value);
			return value;
		}
	}

	public class ParticleSystem : Component
	{
		public float time;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void Emit(int count)
		{
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Canvas : Behaviour
	{
		public string sortingLayerName;
		public int sortingOrder;
	}
}
