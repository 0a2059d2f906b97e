// Stand-in for the Firebase Unity SDK (App, Messaging, Analytics): dependencies are available, no token or message ever arrives, events go nowhere
using System;
using System.Threading.Tasks;

namespace Firebase
{
	public enum DependencyStatus { Available, UnavailableDisabled, UnavailableInvalid, UnavailableMissing, UnavailablePermission, UnavailableUpdating, UnavailableUpdaterequired, UnavailableOther }

	public sealed class FirebaseApp
	{
		/// <summary>
		/// Always Available in this stub, where the real check on Android can report Google Play
		/// services as missing or out of date.
		/// </summary>
		public static DependencyStatus CheckDependencies() { return DependencyStatus.Available; }
		public static Task<DependencyStatus> FixDependenciesAsync() { return Task.FromResult(DependencyStatus.Available); }
	}
}

namespace Firebase.Messaging
{
	public sealed class FirebaseMessage
	{
		public string From { get; internal set; }
	}

	public sealed class MessageReceivedEventArgs : EventArgs
	{
		public FirebaseMessage Message { get; internal set; }
	}

	public sealed class TokenReceivedEventArgs : EventArgs
	{
		public string Token { get; internal set; }
	}

	public static class FirebaseMessaging
	{
		public static event EventHandler<MessageReceivedEventArgs> MessageReceived;
		public static event EventHandler<TokenReceivedEventArgs> TokenReceived;

		public static void Subscribe(string topic) { }
		public static void Unsubscribe(string topic) { }
	}
}

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public const string EventLogin = "login";

		public static void SetAnalyticsCollectionEnabled(bool enabled) { }
		public static void SetUserId(string userId) { }
		public static void LogEvent(string name) { }
	}
}
