// Stand-in for the Facebook SDK sign-in service (Facebook.Unity): signs in the user named by the game's
// settings, the command-line arguments `FBUSERID <id>`, `FBFIRSTNAME <name>`, `FBLASTNAME <name>`,
// `FBEMAIL <address>`. With no user id, the login is cancelled.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IGraphResult : IResult { }

    class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
    }

    public static class FB
    {
        // The settings read for the user; tests may replace them.
        public static string[] Args = Environment.GetCommandLineArgs();

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;
        public static string AppId => "000000000000000";

        static string Arg(string name)
        {
            int i = Array.IndexOf(Args, name);
            return i >= 0 && i + 1 < Args.Length ? Args[i + 1] : null;
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            // Initialization finishes before Init returns, onInitComplete is called at once and
            // onHideUnity is never called; the Facebook SDK initializes asynchronously.
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            string userId = Arg("FBUSERID");
            // No login dialog is shown and every requested permission is granted; without FBUSERID
            // the callback gets a result with no error, whereas the Facebook SDK reports a
            // cancelled login.
            AccessToken.CurrentAccessToken = string.IsNullOrEmpty(userId) ? null
                : new AccessToken { UserId = userId, Permissions = (permissions ?? Enumerable.Empty<string>()).ToList() };
            callback?.Invoke(new Result());
        }

        // Answers "/me?fields=..." with the signed-in user's requested fields; anything else is an error.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Result result = new Result();
            string[] parts = (query ?? "").Split('?', 2);
            if (!IsLoggedIn) result.Error = "Not logged in";
            else if (method != HttpMethod.GET || parts[0].Trim('/') != "me") result.Error = "Unsupported query " + query;
            else
            {
                Dictionary<string, string> user = new Dictionary<string, string>
                {
                    ["id"] = AccessToken.CurrentAccessToken.UserId,
                    ["first_name"] = Arg("FBFIRSTNAME") ?? "",
                    ["last_name"] = Arg("FBLASTNAME") ?? "",
                    ["email"] = Arg("FBEMAIL") ?? ""
                };
                string fields = parts.Length > 1 && parts[1].StartsWith("fields=") ? parts[1].Substring(7) : "id";
                Dictionary<string, string> answer = new Dictionary<string, string>();
                foreach (string field in fields.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                    answer[field] = user.TryGetValue(field, out string value) ? value : "";
                result.RawResult = JsonSerializer.Serialize(answer);
            }
            callback?.Invoke(result);
        }
    }
}
