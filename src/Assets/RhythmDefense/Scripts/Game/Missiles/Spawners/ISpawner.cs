/*
 * Spawner contract exposing difficulty and launch times; Spawn returns an int array, and
 * IsFinished reports completion.
 */
namespace Assets.RhythmDefense.Scripts.Game.Missiles.Spawners
{
    public interface ISpawner
    {
        int Difficulty { get; }

        float[] LaunchTimes { get; }

        void Reset();
        int[] Spawn();
        void Tick();

        bool IsFinished();
    }
}
