// Stand-in for the Unity engine: Social and the social platform interfaces, with a local platform whose user is not signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }

		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);

		bool authenticated { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportProgress(string achievementID, double progress, Action<bool> callback);

		void ReportScore(long score, string board, Action<bool> callback);

		void ShowAchievementsUI();

		void ShowLeaderboardUI();
	}

	public class Local : ISocialPlatform
	{
		private sealed class LocalUser : ILocalUser
		{
			private readonly Local m_Platform;

			public LocalUser(Local platform)
			{
				m_Platform = platform;
			}

			public string userName => "";

			public string id => "0";

			public bool authenticated => false;

			public void Authenticate(Action<bool> callback) => m_Platform.Authenticate(this, callback);
		}

		private readonly LocalUser m_User;

		public Local()
		{
			m_User = new LocalUser(this);
		}

		public ILocalUser localUser => m_User;

		/// <summary>
		/// Sign-in always fails here and authenticated stays false, whereas Unity's own local
		/// platform signs its user in and answers true.
		/// </summary>
		public void Authenticate(ILocalUser user, Action<bool> callback) => callback?.Invoke(false);

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(false);

		public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);

		public void ShowAchievementsUI()
		{
		}

		public void ShowLeaderboardUI()
		{
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private static ISocialPlatform s_Active;

		internal static void Reset() => s_Active = null;

		public static ISocialPlatform Active
		{
			get => s_Active ?? (s_Active = new Local());
			set => s_Active = value;
		}

		public static ILocalUser localUser => Active.localUser;

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
			=> Active.ReportProgress(achievementID, progress, callback);

		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();

		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
	}
}
