/*
 * Central game contract: exposes the current status with a change signal, god-mode and tutorial
 * flags, the level list and current song, and commands to select, start, pause, unpause or leave
 * levels, finish the tutorial, report city and missile hits, and tick.
 */
using Assets.RhythmDefense.Scripts.Beat;
using Assets.RhythmDefense.Scripts.Game;
using Assets._BeatDefense.Scripts.Game.Scores;
using eDriven.Core.Signals;

namespace Assets._BeatDefense.Scripts.Game
{
    public interface IGame
    {
        Status GameStatus { get; }

        ISignal StatusChanged { get; set; }

        bool GodMode { get; set; }
        bool ShowTutorialAlways { get; set; }

        Song Level { get; }
        Song[] Levels { get; set; }

        int NaturalLevelNumber { get; }

        void LevelSelect();

        void Start(int level);
        void FinishTutorial();

        void MainMenu();
        void Pause();
        void Unpause();

        void HitCity();
        void HitMissile(HitPrecision precision);

        void Tick();
    }
}
