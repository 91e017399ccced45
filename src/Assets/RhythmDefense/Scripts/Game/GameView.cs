/*
 * Unity component that connects UI buttons to IGame and runs the game loop by calling Tick every
 * frame. At injection it gives the game its level list and the save its unlock flag; each Play
 * pushes the debug flags again and starts the level a frame later. Pause toggles a pause menu and
 * freezes Unity time through Time.timeScale.
 */
using System.Collections;
using UnityEngine;
using Zenject;
using Assets._BeatDefense.Scripts.Game;
using Assets._BeatDefense.Scripts.Game.Scores;

using Assets.RhythmDefense.Scripts.Beat;
using Assets.RhythmDefense.Scripts.Game.Saves;

namespace Assets.RhythmDefense.Scripts.Game
{
	public class GameView : MonoBehaviour
	{
		public bool AllLevelsUnlocked;

		public bool GodMode;
		public bool ShowTutorialAlways;

		public Song[] Levels;

		public GameObject PauseMenu;
		public GameObject Loading;

		private bool _paused;


		[Inject]
		private IGame _game;
		[Inject]
		private ISave _save;
		[Inject]
		private IScore _score;

		/// <summary>
		/// Runs after injection, so _game and _save are already set; Levels reaches the game before
		/// any Play.
		/// </summary>
		[PostInject]
		private void Initialize ()
		{
			_game.Levels = Levels;
			SetAllLevelsUnlocked ();
		}

		public void Play (int level)
		{
			StartCoroutine (PlayCo (level));
		}

		private IEnumerator PlayCo (int level)
		{
			Loading.SetActive (true);
			// Waits one frame so the Loading object is shown before the game starts.
			yield return null;
			// Flags are copied at every Play, so inspector changes between runs take effect.
			SetGodMode ();
			SetShowTutorialAlways ();
			_game.Start (level);
			// Clears any pause left over from a run that was paused, where timeScale was set to 0.
			Time.timeScale = 1;
			_paused = false;
			Loading.SetActive (false);
		}

		public void FinishTutorial()
		{
			_game.FinishTutorial ();
		}

		private void SetGodMode ()
		{
			_game.GodMode = GodMode;
		}

		private void SetShowTutorialAlways ()
		{
			_game.ShowTutorialAlways = ShowTutorialAlways;
		}

		private void SetAllLevelsUnlocked ()
		{
			_save.AllLevelsUnlocked = AllLevelsUnlocked;
		}

		public void MainMenu ()
		{
			_game.MainMenu ();
		}

		public void LevelSelect ()
		{
			Time.timeScale = 1;
			_game.LevelSelect ();
			Loading.SetActive (false);
		}

		/// <summary>
		/// _paused records which state is current; each call flips it.
		/// </summary>
		public void Pause ()
		{
			if (_paused)
			{
				TogglePauseOff ();
			}
			else
			{
				TogglePauseOn ();
			}
		}

		private void TogglePauseOff ()
		{
			PauseMenu.SetActive (false);
			Time.timeScale  = 1;
			_game.Unpause ();
			_paused = false;
		}

		private void TogglePauseOn ()
		{
			PauseMenu.SetActive (true);
			Time.timeScale = 0;
			_game.Pause ();
			_paused = true;
		}

		public void Update ()
		{
			// Called every frame, paused or not, since Update still runs when timeScale is 0.
			_game.Tick ();
		}
	}
}
