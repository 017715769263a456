// Stand-in for the Facebook SDK for Unity (Facebook.Unity): it answers as a device without Facebook would.
// Init succeeds, nobody is logged in, and a login comes back with an error.
using System.Collections.Generic;

namespace Facebook.Unity {
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result);

    public interface ILoginResult {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        AccessToken AccessToken { get; }
    }

    public class AccessToken {
        public static AccessToken CurrentAccessToken { get { return null; } }
        /// <summary>
        /// Never set here, so both stay null; in the SDK a token carries the user's id and token
        /// string.
        /// </summary>
        public string UserId { get; private set; }
        public string TokenString { get; private set; }
    }

    public static class FB {
        class LoginResult : ILoginResult {
            public string Error { get { return "Facebook is not available on this device"; } }
            public bool Cancelled { get { return false; } }
            public string RawResult { get { return ""; } }
            public AccessToken AccessToken { get { return null; } }
        }

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return false; } }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null) {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void LogOut() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) {
            if (callback != null) callback(new LoginResult());
        }
    }
}
