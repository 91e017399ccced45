/*
 * Forwards each call to every injected IAnalytics in array order, so with an empty array nothing
 * is sent. The game's own log methods fix the category "Game" and an action name, then go through
 * LogEvent.
 */
using Zenject;

namespace Assets.RhythmDefense.Scripts.Game.Analytics
{
	/// <summary>
	/// Hands every call on to each bound IAnalytics, and sends the game events through them.
	/// </summary>
	public class AnalyticsManager : IAnalyticsManager
	{
		private const string GameCategory = "Game";

		[Inject]
		private IAnalytics[] _analytics;

		public void SetUserId(string userId)
		{
			foreach (var analytics in _analytics)
				analytics.SetUserId(userId);
		}

		public void LogScreen(string title)
		{
			foreach (var analytics in _analytics)
				analytics.LogScreen(title);
		}

		public void LogEvent(string category, string action, string label, long value)
		{
			foreach (var analytics in _analytics)
				analytics.LogEvent(category, action, label, value);
		}

		public void LogHitMissile()
		{
			// Hit events carry an empty label and the value 0.
			LogEvent(GameCategory, "Hit Missile", string.Empty, 0);
		}

		public void LogHitCity()
		{
			LogEvent(GameCategory, "Hit City", string.Empty, 0);
		}

		public void LogSwitchSong(long songIndex)
		{
			// Song events put the song index in the value and "Song" in the label.
			LogEvent(GameCategory, "Switch Song", "Song", songIndex);
		}

		public void LogGameOver(long songIndex)
		{
			LogEvent(GameCategory, "Game Over", "Song", songIndex);
		}

		public void LogWin(long songIndex)
		{
			LogEvent(GameCategory, "Win", "Song", songIndex);
		}
	}
}
