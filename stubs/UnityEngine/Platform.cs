// Stand-in for Unity's platform services: AndroidJavaClass (no Android here: calls are only
// recorded), Social on the local platform, and GameCenterPlatform.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>Records "class.method(args)"; CallStatic&lt;T&gt; returns what a test set for the method.</summary>
	public class AndroidJavaClass
	{
		/// <summary>Answers of CallStatic&lt;T&gt; by method name; only tests set them.</summary>
		public static readonly Dictionary<string, object> Returns = new Dictionary<string, object>();
		readonly string m_ClassName;

		public AndroidJavaClass(string className) { m_ClassName = className; }

		public void CallStatic(string methodName, params object[] args)
		{
			string call = m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")";
			EngineHost.NativeCalls.Add(call);
			EngineHost.Print("Native: " + call);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			object value;
			// A method no test has set gives default(T), unlike Unity, which calls the Java
			// method.
			return Returns.TryGetValue(methodName, out value) ? (T)value : default(T);
		}
	}

	/// <summary>The local platform, as Unity's own outside iOS: achievements kept in memory.</summary>
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
		}

		sealed class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100.0; } }
		}

		static LocalUser s_User = new LocalUser();
		internal static readonly List<IAchievement> s_Achievements = new List<IAchievement>();

		public static ILocalUser localUser { get { return s_User; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Achievement a = (Achievement)s_Achievements.Find(x => x.id == achievementID);
			if (a == null) s_Achievements.Add(a = new Achievement { id = achievementID });
			a.percentCompleted = progress;
			callback(true);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback) { callback(s_Achievements.ToArray()); }
		public static void ShowAchievementsUI() { EngineHost.NativeCalls.Add("Social.ShowAchievementsUI()"); }
		public static void ShowLeaderboardUI() { EngineHost.NativeCalls.Add("Social.ShowLeaderboardUI()"); }

		internal static void Reset()
		{
			s_User = new LocalUser();
			s_Achievements.Clear();
			SocialPlatforms.GameCenter.GameCenterPlatform.BannerShown = false;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		/// <summary>The flag last given to ShowDefaultAchievementCompletionBanner.</summary>
		public static bool BannerShown;

		public static void ResetAllAchievements(Action<bool> callback)
		{
			Social.s_Achievements.Clear();
			callback(true);
		}

		/// <summary>
		/// Only the flag is stored; no banner is ever shown, unlike Game Center on iOS.
		/// </summary>
		public static void ShowDefaultAchievementCompletionBanner(bool value) { BannerShown = value; }
	}
}
