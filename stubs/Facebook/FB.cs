// Stand-in for Facebook's Unity SDK (Facebook.Unity). Sign-in is not rebuilt: the login dialog accepts
// (unless SocialGraph.CancelDialogs names it) and every Graph query is answered from the in-memory SocialGraph.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface IShareResult : IResult { string PostId { get; } }
    public interface IAppRequestResult : IResult { string RequestID { get; } }
    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IAppLinkResult : IResult { string Url { get; } }
    public interface IAccessTokenRefreshResult : IResult { AccessToken AccessToken { get; } }

    class Result : IGraphResult, IShareResult, IAppRequestResult, ILoginResult, IAppLinkResult, IAccessTokenRefreshResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
        public string RawResult { get { return Error ?? JsonSerializer.Serialize(ResultDictionary); } }
        public bool Cancelled { get; set; }
        public Texture2D Texture { get; set; }
        public string PostId { get { return Get("postId"); } }
        public string RequestID { get { return Get("request"); } }
        public string Url { get { return Get("url"); } }
        public AccessToken AccessToken { get; set; }
        string Get(string k) { return ResultDictionary.TryGetValue(k, out object v) ? v as string : null; }
        public override string ToString() { return RawResult; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
        public string TokenString { get; internal set; }
        public DateTime ExpirationTime { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
    }

    /// <summary>The in-memory graph: the user who logs in, friends the host or a test adds, posted scores.</summary>
    public static class SocialGraph
    {
        /// <summary>A person in the graph; picture is the URL of their profile picture (blank.png when unset).</summary>
        public class User { public string id, name, picture; }
        public static User Me = new User { id = "1000", name = "Stand In Player" };
        public static readonly List<User> Friends = new List<User>();
        public static readonly Dictionary<string, int> Scores = new Dictionary<string, int>();
        public static readonly List<string> AppEvents = new List<string>();
        public static readonly List<string> Requests = new List<string>();
        public static readonly List<string> Shares = new List<string>();
        /// <summary>The dialogs the user cancels (FB_CANCEL_DIALOGS): login, share, invite, comma-separated; "1" cancels them all.</summary>
        public static string CancelDialogs = Environment.GetEnvironmentVariable("FB_CANCEL_DIALOGS") ?? string.Empty;
        internal static bool Cancels(string dialog) { return CancelDialogs == "1" || CancelDialogs.Split(',').Contains(dialog); }
        public static string PictureUrl { get { return new Uri(Path.Combine(AppContext.BaseDirectory, "blank.png")).AbsoluteUri; } }

        public static void AddFriend(string id, string name) { Friends.Add(new User { id = id, name = name }); }
        public static void Reset()
        {
            Friends.Clear(); Scores.Clear(); AppEvents.Clear(); Requests.Clear(); Shares.Clear(); Example.LogView.Lines.Clear();
            AccessToken.CurrentAccessToken = null; FB.IsInitialized = false;
        }
        internal static User Find(string id) { return id == Me.id ? Me : Friends.FirstOrDefault(f => f.id == id); }
    }

    public static class FB
    {
        public static bool IsInitialized { get; internal set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }
        public static string AppId { get { return "100000000000001"; } }

        /// <summary>
        /// Here Init finishes at once and calls back synchronously. No other call checks
        /// IsInitialized, whereas the real SDK needs FB.Init to complete before its other calls.
        /// </summary>
        public static void Init(InitDelegate onInitComplete) { IsInitialized = true; if (onInitComplete != null) onInitComplete(); }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) { LogIn(permissions, callback); }
        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) { LogIn(permissions, callback); }
        /// <summary>
        /// Unlike the real SDK, no dialog is shown. The callback runs before this returns, and the
        /// new token keeps the old permissions plus those asked for.
        /// </summary>
        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Result r = new Result();
            if (SocialGraph.Cancels("login")) { r.Cancelled = true; r.ResultDictionary["cancelled"] = true; }
            else
            {
                IEnumerable<string> had = IsLoggedIn ? AccessToken.CurrentAccessToken.Permissions : new string[0];
                AccessToken.CurrentAccessToken = r.AccessToken = NewToken(had.Union(permissions ?? new string[0]).ToList());
                r.ResultDictionary["user_id"] = SocialGraph.Me.id;
                r.ResultDictionary["access_token"] = r.AccessToken.TokenString;
            }
            if (callback != null) callback(r);
        }

        static AccessToken NewToken(List<string> permissions)
        {
            return new AccessToken { UserId = SocialGraph.Me.id, TokenString = Guid.NewGuid().ToString("N"), ExpirationTime = DateTime.UtcNow.AddDays(60), Permissions = permissions };
        }

        /// <summary>
        /// Every reply is built in memory and passed to the callback synchronously, unlike the real
        /// SDK's network request, which answers later.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
        {
            Result r = Graph(query, method, formData);
            if (callback != null) callback(r);
        }

        static Dictionary<string, object> Picture(string url)
        {
            return new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", url }, { "is_silhouette", true } } } };
        }
        static Dictionary<string, object> Person(SocialGraph.User u)
        {
            return new Dictionary<string, object> { { "id", u.id }, { "first_name", u.name }, { "picture", Picture(u.picture ?? SocialGraph.PictureUrl) } };
        }

        static Result Graph(string query, HttpMethod method, IDictionary<string, string> formData)
        {
            Result r = new Result();
            if (!IsLoggedIn) { r.Error = "An active access token must be used to query information about the current user."; return r; }
            string path = query.Split('?')[0];
            Match limit = Regex.Match(query, @"limit[=(](\d+)");
            int max = limit.Success ? int.Parse(limit.Groups[1].Value) : int.MaxValue;
            // Any user's picture request gets the same blank.png texture, and the width and height
            // in the query are ignored.
            Match picture = Regex.Match(path, @"^/(\w+)/picture$");
            if (path == "/me" && method == HttpMethod.GET) r.ResultDictionary = Person(SocialGraph.Me);
            else if (path == "/me/friends" && method == HttpMethod.GET)
                r.ResultDictionary["data"] = SocialGraph.Friends.Take(max).Select(f => (object)Person(f)).ToList();
            else if (path == "/app/scores" && method == HttpMethod.GET)
                r.ResultDictionary["data"] = SocialGraph.Scores.Where(s => SocialGraph.Find(s.Key) != null).OrderByDescending(s => s.Value).Take(max)
                    .Select(s => (object)new Dictionary<string, object> { { "score", (long)s.Value }, { "user", new Dictionary<string, object> { { "id", s.Key }, { "name", SocialGraph.Find(s.Key).name } } } }).ToList();
            else if (path == "/me/scores" && method == HttpMethod.POST)
            {
                if (!AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions")) r.Error = "(#200) Requires extended permission: publish_actions";
                else if (formData == null || !formData.ContainsKey("score") || !int.TryParse(formData["score"], out int score)) r.Error = "(#100) The parameter score is required";
                else { SocialGraph.Scores[SocialGraph.Me.id] = score; r.ResultDictionary["success"] = true; }
            }
            else if (picture.Success && method == HttpMethod.GET)
            {
                string id = picture.Groups[1].Value == "me" ? SocialGraph.Me.id : picture.Groups[1].Value;
                if (SocialGraph.Find(id) == null) r.Error = "(#803) Some of the aliases you requested do not exist: " + id;
                else r.Texture = new WWW(SocialGraph.PictureUrl).texture;
            }
            else r.Error = "Unknown path components: " + path;
            return r;
        }

        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            Result r = new Result();
            if (!IsLoggedIn) r.Error = "The user is not logged in";
            else if (SocialGraph.Cancels("invite")) { r.Cancelled = true; r.ResultDictionary["cancelled"] = true; }
            else
            {
                // There is no friend picker: a null to selects every friend. filters, excludeIds,
                // maxRecipients, data and title are ignored.
                List<string> chosen = (to ?? SocialGraph.Friends.Select(f => f.id)).Where(id => SocialGraph.Find(id) != null).ToList();
                SocialGraph.Requests.Add(message);
                r.ResultDictionary["request"] = (SocialGraph.Requests.Count + 4000).ToString();
                r.ResultDictionary["to"] = chosen.Cast<object>().ToList();
            }
            if (callback != null) callback(r);
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Result r = new Result();
            if (!IsLoggedIn) r.Error = "The user is not logged in";
            else if (SocialGraph.Cancels("share")) { r.Cancelled = true; r.ResultDictionary["cancelled"] = true; }
            else { SocialGraph.Shares.Add(contentURL + " " + contentTitle); r.ResultDictionary["postId"] = SocialGraph.Me.id + "_" + SocialGraph.Shares.Count; }
            if (callback != null) callback(r);
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            // valueToSum and parameters are ignored and only the event name is kept, whereas the
            // real SDK sends them with the event.
            SocialGraph.AppEvents.Add(logEvent);
            Debug.Log("FB app event " + logEvent);
        }

        /// <summary>
        /// The link is always the fixed AppId scheme with an empty ref, not the link the app was
        /// opened with.
        /// </summary>
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            Result r = new Result();
            r.ResultDictionary["url"] = "fb" + AppId + "://";
            r.ResultDictionary["ref"] = string.Empty;
            if (callback != null) callback(r);
        }

        public static class Mobile
        {
            /// <summary>
            /// A fresh token with the same permissions is issued at once, with no request to
            /// Facebook.
            /// </summary>
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
            {
                Result r = new Result();
                if (!IsLoggedIn) r.Error = "No current access token";
                else
                {
                    AccessToken.CurrentAccessToken = r.AccessToken = NewToken(AccessToken.CurrentAccessToken.Permissions.ToList());
                    r.ResultDictionary["access_token"] = r.AccessToken.TokenString;
                    r.ResultDictionary["expiration_timestamp"] = new DateTimeOffset(r.AccessToken.ExpirationTime).ToUnixTimeSeconds().ToString();
                }
                if (callback != null) callback(r);
            }

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback)
            {
                Result r = new Result();
                r.ResultDictionary["did_complete"] = true;
                if (callback != null) callback(r);
            }
        }
    }

    public static class Utilities
    {
        public static bool TryGetValue<T>(this IDictionary<string, object> dictionary, string key, out T value)
        {
            if (dictionary != null && dictionary.TryGetValue(key, out object o) && o is T t) { value = t; return true; }
            value = default(T);
            return false;
        }
    }

    public static class AppEventName
    {
        public const string ActivatedApp = "fb_mobile_activate_app";
        public const string UnlockedAchievement = "fb_mobile_achievement_unlocked";
    }

    public static class AppEventParameterName
    {
        public const string Description = "fb_description";
    }
}

namespace Facebook.Unity.Example
{
    public static class Constants
    {
        /// <summary>The game is a mobile build, so the mobile-only menu entries are shown.</summary>
        public static bool IsMobile = true;
    }

    public static class LogView
    {
        public static readonly List<string> Lines = new List<string>();
        public static void AddLog(string line) { Lines.Add(line); Debug.Log("LogView: " + line); }
    }

    /// <summary>Base of the SDK's example menus: draws the menu each OnGUI and shows each result in LogView.</summary>
    public abstract class MenuBase : MonoBehaviour
    {
        public string Status { get; set; } = "Ready";
        public string LastResponse { get; protected set; } = string.Empty;
        protected abstract void GetGui();
        protected bool Button(string label) { return GUILayout.Button(label); }
        void OnGUI() { GetGui(); }
        protected void HandleResult(IResult result)
        {
            if (result == null) { LastResponse = "Null Response"; Status = "Error - Null Response"; }
            else if (!string.IsNullOrEmpty(result.Error)) { LastResponse = result.Error; Status = "Error - Check log for details"; }
            else if (result.Cancelled) { LastResponse = result.RawResult; Status = "Cancelled - Check log for details"; }
            else { LastResponse = result.RawResult; Status = "Success - Check log for details"; }
            LogView.AddLog(LastResponse);
        }
    }
}
