// Stand-in for the Facebook SDK's sign-in and Graph API (the parts that src/Facebook/Unity lacks):
// not the SDK's code, and it reaches no server. LogInWithPublishPermissions logs in a stand-in
// user; the Graph answers from what this run posted: me/photos keeps the image, /me/scores the
// user's score, and /app/scores lists the kept scores. Any call while logged out, or to another
// path, is answered with an error. Answers come back at once.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IFacebook { }

    public interface IFacebookCallbackHandler { }

    public interface IAppInviteResult : IResult { }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; internal set; }
    }

    class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }
        public IList<object> ResultList { get; set; }
        public Texture2D Texture { get; set; }

        public override string ToString() { return Error ?? RawResult; }
    }

    public static class FB
    {
        const string userId = "100001", userName = "Stand-in User";
        static readonly List<byte[]> photos = new List<byte[]>();
        static readonly Dictionary<string, int> scores = new Dictionary<string, int>();

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>
        /// onHideUnity and authResponse are ignored, and onInitComplete runs before Init returns,
        /// whereas the SDK calls it once its initialisation has finished.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            if (onInitComplete != null) onInitComplete();
        }

        /// <summary>
        /// The permissions are ignored and the result is never Cancelled, whereas the SDK asks the
        /// user through a login dialog that can be cancelled or refused.
        /// </summary>
        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            AccessToken.CurrentAccessToken = new AccessToken { UserId = userId };
            if (callback != null) callback(new Result { RawResult = "{\"user_id\":\"" + userId + "\"}", AccessToken = AccessToken.CurrentAccessToken });
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Answer(query, method, callback, formData, null);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            Answer(query, method, callback, null, formData);
        }

        static void Answer(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> fields, WWWForm form)
        {
            string path = method + " " + query.Split('?')[0].Trim('/');
            var result = new Result();
            int score;
            if (!IsLoggedIn)
                result.Error = "Not logged in";
            else if (path == "POST me/photos" && form != null && form.data.ContainsKey("image"))
            {
                photos.Add(form.data["image"]);
                result.RawResult = "{\"id\":\"" + photos.Count + "\"}";
            }
            else if (path == "POST me/scores" && fields != null && fields.ContainsKey("score") && int.TryParse(fields["score"], out score))
            {
                scores[AccessToken.CurrentAccessToken.UserId] = score;
                result.RawResult = "{\"success\":true}";
            }
            else if (path == "GET app/scores")
                result.RawResult = JsonSerializer.Serialize(new { data = scores.Select(s => new { score = s.Value, user = new { id = s.Key, name = userName } }) });
            else
                result.Error = "Unsupported request: " + path;
            if (callback != null) callback(result);
        }
    }
}
