// Sign-in stand-in for the Facebook SDK (Facebook.Unity): logging in signs in one local user at
// once, with no network.
using System;
using System.Collections.Generic;

namespace Facebook.Unity {

	public delegate void InitDelegate();
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult { }

	public interface ILoginResult : IResult {
		AccessToken AccessToken { get; }
	}

	public class AccessToken {
		public string TokenString { get; private set; }
		public string UserId { get; private set; }
		public static AccessToken CurrentAccessToken { get; private set; }

		internal static AccessToken LogIn() {
			CurrentAccessToken = new AccessToken { UserId = Environment.UserName, TokenString = Guid.NewGuid().ToString("N") };
			return CurrentAccessToken;
		}
	}

	class LoginResult : ILoginResult {
		public AccessToken AccessToken { get; set; }
	}

	public static class FB {
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void Init(InitDelegate onInitComplete) {
			IsInitialized = true;
			if (onInitComplete != null) onInitComplete();
		}

		/// <summary>
		/// Permissions are ignored and the callback runs at once with a local user and random
		/// token; the SDK logs in through Facebook.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			LoginResult result = new LoginResult { AccessToken = AccessToken.LogIn() };
			if (callback != null) callback(result);
		}
	}
}
