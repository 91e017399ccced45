/*
 * Spawner contract with a difficulty range, spawn and reset signals for listeners, and Reset and
 * Tick to drive it.
 */
using eDriven.Core.Signals;

namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
    public interface IMissileSpawner
    {
        int MinDifficulty { get; set; }
        int MaxDifficulty { get; set; }

        Signal OnSpawn { get; }
        Signal OnReset { get; }

        void Reset();
        void Tick();
    }
}
