/*
 * Contract for recording a user id, screen views and categorized events with a numeric value.
 */
namespace Assets.RhythmDefense.Scripts.Game.Analytics
{
    public interface IAnalytics
    {
        void SetUserId(string userId);
        void LogScreen(string title);
        void LogEvent(string category, string action, string label, long value);
    }
}
