using UnityEngine;

namespace Assets.RhythmDefense.Scripts.Game.Analytics
{
	/// <summary>
	/// Writes each user id, screen and event to the log.
	/// </summary>
	public class GameAnalytics : IAnalytics
	{
		public void SetUserId(string userId)
		{
			Debug.Log("Analytics user: " + userId);
		}

		public void LogScreen(string title)
		{
			Debug.Log("Analytics screen: " + title);
		}

		public void LogEvent(string category, string action, string label, long value)
		{
			Debug.Log(string.Format("Analytics event: {0} / {1} / {2} / {3}", category, action, label, value));
		}
	}
}
