// Stand-in for the engine's Game Center services (Social): a sign-in service that cannot be had
// here. It answers "not signed in" unless the host says otherwise (SignedIn); reports and the
// Game Center screens are trace lines.
using System;

namespace UnityEngine
{
	public class LocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			EngineLoop.Trace("Game Center sign-in: " + (Social.SignedIn ? "signed in" : "not signed in"));
			callback(Social.SignedIn);
		}
	}

	public static class Social
	{
		/// <summary>Whether sign-in succeeds; the host sets it.</summary>
		public static bool SignedIn;

		public static LocalUser localUser { get; } = new LocalUser();

		public static void ShowLeaderboardUI() { EngineLoop.Trace("Game Center leaderboard"); }

		public static void ShowAchievementsUI() { EngineLoop.Trace("Game Center achievements"); }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			EngineLoop.Trace("Game Center achievement " + achievementID + " " + progress);
			callback(SignedIn);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			EngineLoop.Trace("Game Center score " + score + " to " + board);
			callback(SignedIn);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		public static void ShowDefaultAchievementCompletionBanner(bool value) { }
	}
}
