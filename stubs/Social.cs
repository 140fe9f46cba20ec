// Stand-in of the Play Games sign-in service, not the service itself: no account and no network;
// sign-in answers true once the platform is active, and scores and achievements are kept and printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		public static void Activate () {
			Social.active = true;
		}
	}
}

namespace UnityEngine {
	public class LocalUser {
		public void Authenticate (Action<bool> callback) {
			if(Social.active){
				Engine.Print("signed in");
			}
			callback(Social.active);
		}
	}
	
	public static class Social {
		internal static bool active;
		static Dictionary<string, long> scores = new Dictionary<string, long>();
		static Dictionary<string, double> achievements = new Dictionary<string, double>();
		public static LocalUser localUser = new LocalUser();
		
		public static void ReportScore (long score, string board, Action<bool> callback) {
			scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
			Engine.Print("leaderboard " + board + ": " + score);
			callback(active);
		}
		
		public static void ReportProgress (string id, double progress, Action<bool> callback) {
			achievements[id] = progress;
			Engine.Print("achievement " + id + ": " + progress);
			callback(active);
		}
		
		public static void ShowLeaderboardUI () {
			Engine.Print("leaderboard shown" + string.Concat(scores.Select(s => ", " + s.Key + ": " + s.Value)));
		}
		
		public static void ShowAchievementsUI () {
			Engine.Print("achievements shown" + string.Concat(achievements.Select(a => ", " + a.Key + ": " + a.Value)));
		}
	}
}
