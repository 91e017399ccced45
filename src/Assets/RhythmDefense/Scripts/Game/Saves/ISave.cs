/*
 * Persistent player progress: SaveKeys lists the storage key names, and ISave exposes health with
 * a change signal, tutorial and all-unlocked flags, per-level unlock, star and percent values, a
 * user id, and Reset.
 */
using Assets.RhythmDefense.Scripts.Beat;
using eDriven.Core.Signals;

namespace Assets.RhythmDefense.Scripts.Game.Saves
{
    public struct SaveKeys
    {
        public const string FinishedTutorial = "finished_tutorial";
        /// <summary>
        /// The three per-level keys end in an underscore, unlike the fixed keys for the tutorial
        /// flag and user id.
        /// </summary>
        public const string UnlockedLevel = "unlocked_level_";
        public const string LevelStars = "level_stars_";
        public const string LevelPercent = "level_percent_";
        public const string UserId = "user_id";
    }

    public interface ISave
    {
        bool AllLevelsUnlocked { get; set; }

        int Health { get; set; }
        bool PlayedTutorial { get; set; }

        void Reset();

        ISignal HealthChanged { get; set; }

        void UnlockLevel(int level);
        bool IsLevelUnlocked(int level);
        
        void SaveLevelStars(int level, int stars);
        int LevelStars(int level);

        void SaveLevelPercent(int level, int percent);
        int LevelPercent(int level);

        string UserId();
    }
}
