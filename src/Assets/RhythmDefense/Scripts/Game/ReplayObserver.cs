/*
 * Drives the injected replay recorder from game status changes. Playing starts or resumes
 * recording, Paused pauses it, and GameOver, MainMenu or LevelSelect stops it. Status arrives from
 * the game's StatusChanged signal, which is connected after injection, or through ChangeStatus,
 * and both paths end in OnStatusChanged. The _wasPaused flag is the only state. It tells a fresh
 * start from a return from pause, so Playing must follow Paused for Resume to run instead of
 * StartRecording.
 */
using Assets._BeatDefense.Scripts.Game;
using Assets.RhythmDefense.Scripts.Game.Kamcord;
using eDriven.Core.Signals;
using Zenject;

namespace Assets.RhythmDefense.Scripts.Game
{
    public class ReplayObserver
    {
        [Inject]
        private IGame _game;
        [Inject]
        private IReplay _replay;
        /// <summary>
        /// Only Pause sets this flag; Resume and StopRecording clear it.
        /// </summary>
        private bool _wasPaused;

        [PostInject]
        public void Initialize()
        {
            _game.StatusChanged.Connect(OnStatusChanged);
        }

        public bool IsAvailable
        {
            get { return _replay.IsAvailable; }
        }

        public void ChangeStatus(Status newStatus)
        {
            OnStatusChanged(newStatus);
        }

        /// <summary>
        /// Reads the status from the first parameter. The start check runs before the resume check,
        /// so Resume clearing _wasPaused cannot turn the same Playing update into a StartRecording
        /// as well. Statuses not tested here do nothing.
        /// </summary>
        private void OnStatusChanged(params object[] parameters)
        {
            var newStatus = (Status) parameters[0];
            if (IsGameStart(newStatus))
            {
                StartRecording();
            }
            if (IsReturnFromPause(newStatus))
            {
                Resume();
            }
            if (IsPause(newStatus))
            {
                Pause();
            }
            if (IsGameOver(newStatus) || IsMainMenu(newStatus) || IsLevelSelect(newStatus))
            {
                StopRecording();
            }
        }

        private void StopRecording()
        {
            _replay.StopRecording();
            _wasPaused = false;
        }

        private void Pause()
        {
            _replay.Pause();
            _wasPaused = true;
        }

        private void Resume()
        {
            _replay.Resume();
            _wasPaused = false;
        }

        private void StartRecording()
        {
            _replay.StartRecording();
        }

        public void ShowLastReplay()
        {
            _replay.ShowLastReplay();
        }

        public void ShowMainWindow()
        {
            _replay.ShowMainWindow();
        }

        private bool IsGameStart(Status status)
        {
            return status == Status.Playing && !_wasPaused;
        }

        private bool IsReturnFromPause(Status status)
        {
            return status == Status.Playing && _wasPaused;
        }

        private static bool IsPause(Status status)
        {
            return status == Status.Paused;
        }

        private static bool IsGameOver(Status status)
        {
            return status == Status.GameOver;
        }

        private static bool IsMainMenu(Status status)
        {
            return status == Status.MainMenu;
        }

        private static bool IsLevelSelect(Status status)
        {
            return status == Status.LevelSelect;
        }
    }
}
