namespace Assets.RhythmDefense.Scripts.Game.Missiles
{
    public interface IMissileView
    {
        /// <summary>
        /// Separate from Spawned, which runs each time the system spawns the object.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Called when the system spawns the object
        /// </summary>
        void Spawned();

        /// <summary>
        /// Called when the object reaches the ground, or missed
        /// </summary>
        void Reset();
    }
}
