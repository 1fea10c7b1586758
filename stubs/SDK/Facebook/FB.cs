// Stand-in for the Facebook SDK for Unity (Facebook.Unity), the sign-in service the client's FacebookIntegration
// sits on: Init answers at once; nobody is logged in until LogInWithReadPermissions, which logs in a local user on
// the next frame; graph calls answer /me with that user's id and name, any other with an empty list (no friends);
// app requests and shares answer cancelled (nobody to send to).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; internal set; }
        public string TokenString { get; internal set; }
    }

    public static class FB
    {
        // The user id the local login answers with.
        public const string LocalUserId = "local";
        public const string LocalUserName = "Local user";

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        // As with the SDK's login dialog, the user is logged in and the callback answered on a later frame.
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            new GameObject("[Facebook login]").AddComponent<LoginDialog>().Answer = () =>
            {
                AccessToken.CurrentAccessToken = new AccessToken { UserId = LocalUserId, TokenString = LocalUserId };
                callback?.Invoke(new Result(false, "{}", new Dictionary<string, object>()));
            };
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        // /me is the local user; any other query (friends) an empty list.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            if (query == "/me")
                callback?.Invoke(new Result(false, "{\"id\":\"" + LocalUserId + "\",\"name\":\"" + LocalUserName + "\"}",
                    new Dictionary<string, object> { { "id", LocalUserId }, { "name", LocalUserName } }));
            else
                callback?.Invoke(new Result(false, "{\"data\":[]}", new Dictionary<string, object> { { "data", new List<object>() } }));
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            callback?.Invoke(new Result(true, "{}", new Dictionary<string, object>()));
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            callback?.Invoke(new Result(true, "{}", new Dictionary<string, object>()));
        }

        // The hidden object of a pending login; it answers in its first Update and goes.
        sealed class LoginDialog : MonoBehaviour
        {
            internal Action Answer;

            private void Update()
            {
                Destroy(gameObject);
                Answer();
            }
        }

        sealed class Result : ILoginResult, IGraphResult, IAppRequestResult, IShareResult
        {
            public Result(bool cancelled, string raw, IDictionary<string, object> dictionary)
            {
                Cancelled = cancelled;
                RawResult = raw;
                ResultDictionary = dictionary;
            }

            public string Error => null;
            public bool Cancelled { get; }
            public string RawResult { get; }
            public IDictionary<string, object> ResultDictionary { get; }
        }
    }
}
