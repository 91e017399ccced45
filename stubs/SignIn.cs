// Stand-in for the platform's sign-in and leaderboard services (Social and the Play Games plug-in):
// authentication succeeds, reported scores are kept per board and logged, and loading a board
// answers the kept scores.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		string leaderboardID { get; }
		string userID { get; }
		long value { get; }
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private static readonly LocalUser User = new LocalUser();
		private static readonly Dictionary<string, List<IScore>> Boards = new Dictionary<string, List<IScore>>();

		public static ILocalUser localUser
		{
			get { return User; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!Boards.ContainsKey(board))
				Boards[board] = new List<IScore>();
			Boards[board].Add(new Score {leaderboardID = board, userID = User.id, value = score});
			Debug.Log("Social: reported " + score + " to " + board);
			if (callback != null)
				callback(true);
		}

		public static void LoadScores(string board, Action<IScore[]> callback)
		{
			List<IScore> scores;
			callback(Boards.TryGetValue(board, out scores) ? scores.ToArray() : new IScore[0]);
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Social: showing the leaderboards");
		}

		private class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			public string id
			{
				get { return "local-player"; }
			}

			/// <summary>
			/// Always succeeds and calls back at once with true, whereas the real platform can fail
			/// or answer later.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("Social: signed in as " + id);
				callback(true);
			}
		}

		private class Score : IScore
		{
			public string leaderboardID { get; set; }
			public string userID { get; set; }
			public long value { get; set; }
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		/// <summary>
		/// Only logs here, whereas the Play Games plug-in makes itself Social's active platform.
		/// </summary>
		public static void Activate()
		{
			UnityEngine.Debug.Log("PlayGamesPlatform: active");
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}
