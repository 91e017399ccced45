/*
 * Adds game events to analytics: missile and city hits, plus per-song switches, game overs and
 * wins.
 */
namespace Assets.RhythmDefense.Scripts.Game.Analytics
{
    public interface IAnalyticsManager : IAnalytics
    {
        void LogHitMissile();
        void LogHitCity();
        void LogSwitchSong(long songIndex);
        void LogGameOver(long songIndex);
        void LogWin(long songIndex);
    }
}
