/*
 * Models one note-missile: Spawn sets the song time it must be tapped at, half a note ahead, and
 * Touched judges taps within 0.15 s of that time as Poor, Ok or Perfect, reporting the hit to
 * IGame. A missile that is not tapped reports through HitCity. The view is optional; Spawn and
 * Reset only touch it once View has been assigned.
 */
using UnityEngine;
using Assets._BeatDefense.Scripts.Game;
using Zenject;

using Assets.RhythmDefense.Scripts.Beat;

namespace Assets.RhythmDefense.Scripts.Game.Missiles
{
	public class Missile:IMissile
	{
		/// <summary>
		/// Half-width in seconds of the tap window around InterceptionTime.
		/// </summary>
		private const float TouchMargin = .15f;

		private IMissileView _view;
		
		[Inject]
		private IBeat _beat;

		[Inject]
		private IRandom _random;

		/// <summary>
		/// Becomes true once View is assigned; view calls are skipped until then.
		/// </summary>
		private bool _setView;

		public IGame Game
		{
			get;
			set;
		}

		public IMissileView View
		{
			get
			{
				return _view;
			}
			set
			{
				_view = value;
				_setView = true;
			}
		}

		public bool Spawned {get; set;}
		public float InterceptionTime{get; set;}
		public float InterceptionLength{get;set;}

		public void Spawn()
		{
			// Read from the beat at spawn time, so later tempo changes do not move this missile.
			InterceptionLength = _beat.HalfNoteTime;
			SetInterceptionTime ();
			NotifyView ();
			Spawned = true;
		}

		public void Reset()
		{
			// Spawned is only cleared here when a view has been set.
			if (_setView)
			{
				View.Reset ();
				Spawned = false;
			}
		}

		private void SetInterceptionTime ()
		{
			InterceptionTime = _beat.SongTime + InterceptionLength;
		}

		private void NotifyView ()
		{
			if (_setView)
			{
				View.Spawned ();
			}
		}

		public bool Touched ()
		{
			if (!IsInsideTouchTimeMargin ())
			{
				return false;
			}
			
			Assets._BeatDefense.Scripts.Game.Scores.HitPrecision hitPrecision = GetHitPrecision ();

			Game.HitMissile (hitPrecision);
			
			Spawned = false;
			return true;
		}

		/// <summary>
		/// Inclusive bounds: with InterceptionTime 10, taps from 9.85 to 10.15 count.
		/// </summary>
		public bool IsInsideTouchTimeMargin()
		{
			float minTime = InterceptionTime - TouchMargin;
			float maxTime = InterceptionTime + TouchMargin;

			return _beat.SongTime >= minTime && _beat.SongTime <= maxTime;
		}

		private bool IsBetween(float x, float min, float max)
		{
			return x >= min && x <= max;
		}

		/// <summary>
		/// With InterceptionTime 10: Poor for 9.85–9.8995 or 10.1005–10.15, Ok for 9.8995–9.949 or
		/// 10.051–10.1005, Perfect otherwise; Poor is tested first, so shared boundaries go to
		/// Poor. Times outside the window also return Perfect, so Touched checks the margin first.
		/// </summary>
		public Assets._BeatDefense.Scripts.Game.Scores.HitPrecision GetHitPrecision ()
		{
			float poorMaxTimeBefore = InterceptionTime - TouchMargin;
			float okMaxTimeBefore = poorMaxTimeBefore + .099f * .5f;
			float perfectMaxTimeBeforeMargin = poorMaxTimeBefore + .099f;
			
			float poorMaxTimeAfter = InterceptionTime + TouchMargin;
			float okMaxTimeAfter = poorMaxTimeAfter - .099f * .5f;
			float perfectMaxTimeAfterMargin = poorMaxTimeAfter - .099f;

			float timeTapped = _beat.SongTime;

			if (IsBetween (timeTapped, poorMaxTimeBefore, okMaxTimeBefore) || 
			    IsBetween (timeTapped, okMaxTimeAfter, poorMaxTimeAfter))
			{
				return Assets._BeatDefense.Scripts.Game.Scores.HitPrecision.Poor;
			}
			else if (IsBetween (timeTapped, okMaxTimeBefore, perfectMaxTimeBeforeMargin) ||
				IsBetween (timeTapped, perfectMaxTimeAfterMargin, okMaxTimeAfter))
			{
				return Assets._BeatDefense.Scripts.Game.Scores.HitPrecision.Ok;
			}

			else
			{
				return Assets._BeatDefense.Scripts.Game.Scores.HitPrecision.Perfect;
			}
		}

		public void HitCity ()
		{
			// Reports the missile reaching the city and marks it no longer spawned.
			Game.HitCity ();
			Spawned = false;
		}
	}
}
