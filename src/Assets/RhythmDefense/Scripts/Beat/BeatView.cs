/*
 * Follows the game status to start the level's song from zero, pause it, resume it after a pause
 * or stop it, and copies the clip's playing time into the shared beat each frame. _status holds
 * the previous status, since only Playing after Paused resumes.
 */
using Assets._BeatDefense.Scripts.Game;
using Assets.RhythmDefense.Scripts.Game;
using UnityEngine;
using Zenject;

namespace Assets.RhythmDefense.Scripts.Beat
{
	/// <summary>
	/// Plays the level's song while the game is playing and keeps the beat's song time at the
	/// song's playing time.
	/// </summary>
	[RequireComponent(typeof (AudioSource))]
	public class BeatView : MonoBehaviour
	{
		[Inject]
		private IBeat _beat;
		[Inject]
		private IGame _game;

		private AudioSource _audio;
		private Status _status;

		[PostInject]
		private void Initialize ()
		{
			_audio = GetComponent<AudioSource> ();
			_game.StatusChanged.Connect (OnGameStatusChanged);
		}

		private void OnGameStatusChanged (params object[] parameters)
		{
			var status = (Status) parameters[0];
			// Any status other than Playing or Paused stops the song.
			if (status == Status.Playing && _status == Status.Paused)
				_audio.UnPause ();
			else if (status == Status.Playing)
				PlaySong ();
			else if (status == Status.Paused)
				_audio.Pause ();
			else
				_audio.Stop ();
			_status = status;
		}

		private void PlaySong ()
		{
			_audio.clip = Resources.Load<AudioClip> (_game.Level.FileName);
			_beat.BPM = _game.Level.BPM;
			// The beat's duration is taken from the loaded clip, so the resource must exist.
			_beat.SongDuration = _audio.clip.length;
			_beat.SongTime = 0;
			_audio.Play ();
		}

		public void Update ()
		{
			_beat.SongTime = _audio.time;
		}
	}
}
