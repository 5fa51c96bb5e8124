/*
 * Wraps the sign-in service's GET endpoints in static methods that all go through Send. Send
 * builds the URL from the configured ServiceUrl and returns the body bytes or null. Get turns
 * those bytes into a typed object with Json.NET and also returns null on bad JSON, so callers only
 * test for null. In the QR flow, each call feeds the next: GetQRCodes yields the ticket for
 * GetQRCodesImage and the scene id for GetOpenID. That gives the open id for GetAccessToken, whose
 * token goes to GetMeInfo.
 */
using System;
using System.IO;
using System.Net.Http;
using DesktopiCalendar.Kernel;
using Newtonsoft.Json;

namespace DesktopiCalendar.Core
{
    /// <summary>
    /// The QR sign-in calls, against GeneralSetting.ServiceUrl. Every call returns null on failure.
    /// </summary>
    public class RestClient
    {
        public class Code
        {
            /// <summary>
            /// Json.NET maps these snake_case keys; a key missing from the reply leaves its
            /// property null.
            /// </summary>
            [JsonProperty("ticket")] public string Ticket { get; set; }
            [JsonProperty("expire_seconds")] public string ExpireSeconds { get; set; }
            [JsonProperty("scene_id")] public string SceneID { get; set; }
        }

        public class OpenID
        {
            [JsonProperty("id")] public string ID { get; set; }
        }

        public class AccessToken
        {
            [JsonProperty("token")] public string Token { get; set; }
            [JsonProperty("union_id")] public string UnionID { get; set; }
        }

        public class MeInfo
        {
            [JsonProperty("binding")] public MeBinding Binding { get; set; }
        }

        public class MeBinding
        {
            [JsonProperty("wechat")] public WeChatBinding WeChat { get; set; }
        }

        public class WeChatBinding
        {
            [JsonProperty("basic_info")] public WeChatBasicInfo BasicInfo { get; set; }
        }

        public class WeChatBasicInfo
        {
            [JsonProperty("nickname")] public string Nickname { get; set; }
            [JsonProperty("avatar_url")] public string AvatarUrl { get; set; }
        }

        /// <summary>
        /// One client is shared by all calls. The 20-second timeout ends a stalled request with an
        /// exception, which Send turns into null.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        public static Code GetQRCodes()
        {
            return Get<Code>("v1/qrcode");
        }

        /// <summary>The QR image as a MemoryStream at position 0.</summary>
        public static Stream GetQRCodesImage(string ticket)
        {
            // A null ticket is sent as an empty value, because EscapeDataString throws on null.
            byte[] data = Send("v1/qrcode/image?ticket=" + Uri.EscapeDataString(ticket ?? ""), null);
            return data == null ? null : new MemoryStream(data);
        }

        /// <summary>An empty ID until the QR code is scanned.</summary>
        public static OpenID GetOpenID(string sceneId)
        {
            return Get<OpenID>("v1/openid?scene_id=" + Uri.EscapeDataString(sceneId ?? ""));
        }

        public static AccessToken GetAccessToken(string openId)
        {
            return Get<AccessToken>("v1/token?openid=" + Uri.EscapeDataString(openId ?? ""));
        }

        public static MeInfo GetMeInfo(string token)
        {
            MeInfo me = Get<MeInfo>("v1/me", token);
            // A reply without the nested nickname data counts as a failure, so a non-null result
            // always has BasicInfo set.
            return me?.Binding?.WeChat?.BasicInfo == null ? null : me;
        }

        private static T Get<T>(string path, string token = null) where T : class
        {
            byte[] data = Send(path, token);
            try
            {
                // Decodes the body as UTF-8, whatever charset the response declares.
                return data == null ? null : JsonConvert.DeserializeObject<T>(System.Text.Encoding.UTF8.GetString(data));
            }
            catch (Exception ex)
            {
                SysLog.AddLog("RestClient " + path + ": " + ex.Message);
                return null;
            }
        }

        private static byte[] Send(string path, string token)
        {
            try
            {
                // TrimEnd makes a ServiceUrl with or without a trailing slash give exactly one
                // slash before the path.
                string url = Setting.Instance().ObjGeneralSetting.ServiceUrl.TrimEnd('/') + "/" + path;
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    if (token != null)
                        request.Headers.TryAddWithoutValidation("Authorization", token);
                    // .Result blocks the calling thread until the reply arrives or the timeout
                    // fires.
                    using (HttpResponseMessage response = client.SendAsync(request).Result)
                    {
                        // A non-success status gives null, the same as a network failure, so
                        // callers cannot tell the two apart.
                        return response.IsSuccessStatusCode ? response.Content.ReadAsByteArrayAsync().Result : null;
                    }
                }
            }
            catch (Exception)
            {
                // Not logged: the caller retries at once while the network is down.
                return null;
            }
        }
    }
}
