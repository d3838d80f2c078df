// Stand-in for UnityEngine.Social as the Google Play Games plugin serves it: the device account signs in, achievement
// progress and the achievements and leaderboard screens are recorded and printed.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("Social: signed in");
				callback(true);
			}
		}

		public static readonly ILocalUser localUser = new LocalUser();
		/// <summary>Achievement id to the progress reported, in percent.</summary>
		public static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
		/// <summary>The platform screens shown, in order: "Achievements", "Leaderboard".</summary>
		public static readonly List<string> ScreensShown = new List<string>();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Achievements[achievementID] = progress;
			Debug.Log("Social: achievement " + achievementID + " at " + progress + "%");
			callback(true);
		}

		public static void ShowAchievementsUI() { ScreensShown.Add("Achievements"); Debug.Log("Social: achievements shown"); }
		public static void ShowLeaderboardUI() { ScreensShown.Add("Leaderboard"); Debug.Log("Social: leaderboard shown"); }
	}
}
