// ServiceStandIn: a small local HTTP stand-in (HttpListener) for the servers DesktopiCalendar talks to that can't be
// had here: the QR sign-in service (GeneralSetting.ServiceUrl), the weather service (WeatherSetting.ServiceUrl) and
// the update feed (version.xml). All state (tickets, scans, tokens, forecasts) is kept in memory.
// It is also the front of the calendar server: requests under /v1/radicale/ carrying a token it issued go on to a
// Radicale (CalDAV) with the token's union id as X-Remote-User and the prefix stripped; DELETE /v1/subscribe/<c>
// deletes that user's collection there. Start: mono ServiceStandIn.exe [port] [feed version]
// [--https port] [--radicale http://127.0.0.1:5232/]. A scan is simulated with /v1/qrcode/scan?ticket=T.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ServiceStandIn
{
    public class StandIn : IDisposable
    {
        class Ticket { public string Scene, OpenId; public DateTime Expires; }
        class Day { public int Low, High; public string Icon; }

        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();
        readonly Random rnd = new Random();
        readonly Dictionary<string, Ticket> tickets = new Dictionary<string, Ticket>();
        readonly Dictionary<string, string> unionIds = new Dictionary<string, string>();   // scanned openid -> union id
        readonly Dictionary<string, string> tokens = new Dictionary<string, string>();     // token -> openid
        readonly Dictionary<string, string> countries = new Dictionary<string, string>();   // city id -> country
        readonly Dictionary<string, Dictionary<DateTime, Day>> forecasts = new Dictionary<string, Dictionary<DateTime, Day>>();

        public string BaseUrl { get; }
        readonly string radicale;
        /// <summary>The version the update feed announces.</summary>
        public string FeedVersion { get; set; } = "1.0.0.0";
        const int ExpireSeconds = 300;

        /// <summary>httpsPort 0 serves http only; radicale is the calendar server's base address, or null.</summary>
        public StandIn(int port, int httpsPort = 0, string radicale = null)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
            if (httpsPort != 0) listener.Prefixes.Add("https://127.0.0.1:" + httpsPort + "/");
            this.radicale = radicale?.TrimEnd('/');
            foreach (JObject o in JArray.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cn.cities.json"))))
                countries[(string)o["ID"]] = (string)o["Country"];
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch { break; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { try { listener.Stop(); listener.Close(); } catch { } }

        void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            var res = ctx.Response;
            try
            {
                string path = req.Url.AbsolutePath.TrimEnd('/');
                string host = req.Url.Scheme + "://" + req.Url.Authority + "/";
                object reply;
                if (path.StartsWith("/v1/radicale") || (path.StartsWith("/v1/subscribe/") && req.HttpMethod == "DELETE"))
                    reply = Forward(req, res);
                else lock (sync) reply = Route(path, req, host);
                if (reply is int status) res.StatusCode = status;
                else if (reply != null)
                {
                    byte[] body = reply as byte[];
                    if (body != null) res.ContentType = "image/png";
                    else if (reply is string s) { body = Encoding.UTF8.GetBytes(s); res.ContentType = "application/xml; charset=utf-8"; }
                    else { body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply)); res.ContentType = "application/json; charset=utf-8"; }
                    res.ContentLength64 = body.Length;
                    res.OutputStream.Write(body, 0, body.Length);
                }
            }
            catch (Exception e) { Console.Error.WriteLine(e); try { res.StatusCode = 500; } catch { } }
            finally { try { res.Close(); } catch { } }
        }

        /// <summary>Returns an HTTP status (int), a PNG (byte[]), XML text (string) or an object written as JSON.</summary>
        object Route(string path, HttpListenerRequest req, string host)
        {
            var q = req.QueryString;
            Ticket t;
            switch (path)
            {
                case "/v1/qrcode":
                    string ticket = NewId(), scene = NewId().Substring(0, 16);
                    tickets[ticket] = new Ticket { Scene = scene, Expires = DateTime.UtcNow.AddSeconds(ExpireSeconds) };
                    Console.WriteLine("QR ticket issued; to scan it: curl -d '' '" + BaseUrl + "v1/qrcode/scan?ticket=" + ticket + "'");
                    return new { ticket, expire_seconds = ExpireSeconds.ToString(), scene_id = scene };
                case "/v1/qrcode/image":
                    return tickets.ContainsKey(q["ticket"] ?? "") ? Png(q["ticket"], 25) : (object)404;
                case "/v1/qrcode/scan":
                    if (!tickets.TryGetValue(q["ticket"] ?? "", out t)) return 404;
                    if (t.Expires < DateTime.UtcNow) return 410;
                    t.OpenId = t.OpenId ?? "o" + NewId().Substring(0, 27);
                    if (!unionIds.ContainsKey(t.OpenId)) unionIds[t.OpenId] = "u" + NewId().Substring(0, 27);
                    return new { id = t.OpenId };
                case "/v1/openid":
                    t = tickets.Values.FirstOrDefault(x => x.Scene == q["scene_id"]);
                    return t == null ? 404 : (object)new { id = t.OpenId ?? "" };
                case "/v1/token":
                    string openid = q["openid"] ?? "";
                    if (!unionIds.ContainsKey(openid)) return 401;
                    string token = NewId() + NewId();
                    tokens[token] = openid;
                    return new { token, union_id = unionIds[openid] };
                case "/v1/me":
                    if (!tokens.TryGetValue(req.Headers["Authorization"] ?? "", out openid)) return 401;
                    return new { binding = new { wechat = new { basic_info = new {
                        nickname = "用户" + openid.Substring(openid.Length - 4), avatar_url = "" } } } };
                case "/weather/forecast":
                    return Forecast(q["id"] ?? "", q["country"], q["days"], host);
                case "/files/version.xml":
                    return "<update><version>" + FeedVersion + "</version></update>";
            }
            return path.StartsWith("/weather/icons/") ? Png(path, 4) : (object)404;
        }

        /// <summary>
        /// Passes a CalDAV request on to Radicale as the token's user and writes its answer to res (null is returned),
        /// or returns 401 for a token not issued here. DELETE /v1/subscribe/c deletes /user/c/ and answers 204.
        /// </summary>
        object Forward(HttpListenerRequest req, HttpListenerResponse res)
        {
            string openid, user;
            lock (sync)
                if (!tokens.TryGetValue(req.Headers["Authorization"] ?? "", out openid)) return 401;
                else user = unionIds[openid];
            if (radicale == null) return 502;
            bool subscribe = req.RawUrl.StartsWith("/v1/subscribe/");
            string rest = subscribe ? "/" + user + "/" + req.RawUrl.Substring("/v1/subscribe/".Length).Trim('/') + "/"
                : req.RawUrl.Substring("/v1/radicale".Length);
            var fwd = (HttpWebRequest)WebRequest.Create(radicale + (rest == "" ? "/" : rest));
            fwd.Method = req.HttpMethod;
            fwd.Headers["X-Remote-User"] = user;
            foreach (string h in new[] { "Depth", "If-Match", "If-None-Match" })
                if (req.Headers[h] != null) fwd.Headers[h] = req.Headers[h];
            if (req.ContentType != null) fwd.ContentType = req.ContentType;
            byte[] body;
            using (var ms = new MemoryStream()) { req.InputStream.CopyTo(ms); body = ms.ToArray(); }
            if (body.Length > 0)
            {
                fwd.ContentLength = body.Length;
                using (Stream s = fwd.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            HttpWebResponse answer;
            try { answer = (HttpWebResponse)fwd.GetResponse(); }
            catch (WebException e) when (e.Response != null) { answer = (HttpWebResponse)e.Response; }
            using (answer)
            {
                if (subscribe) return (int)answer.StatusCode < 300 ? 204 : (int)answer.StatusCode;
                res.StatusCode = (int)answer.StatusCode;
                if (answer.Headers["ETag"] != null) res.AddHeader("ETag", answer.Headers["ETag"]);
                if (!string.IsNullOrEmpty(answer.ContentType)) res.ContentType = answer.ContentType;
                using (var ms = new MemoryStream())
                {
                    answer.GetResponseStream().CopyTo(ms);
                    res.ContentLength64 = ms.Length;
                    ms.WriteTo(res.OutputStream);
                }
            }
            return null;
        }

        object Forecast(string id, string country, string days, string host)
        {
            if (!countries.TryGetValue(id, out string c) || (country != null && country != c)) return 404;
            int n = int.TryParse(days, out int nd) ? nd : 7;
            if (!forecasts.TryGetValue(id, out var kept)) forecasts[id] = kept = new Dictionary<DateTime, Day>();
            var list = new List<object>();
            for (int i = 0; i < n; i++)
            {
                DateTime date = DateTime.Today.AddDays(i);
                if (!kept.TryGetValue(date, out Day d)) kept[date] = d = MakeDay();
                list.Add(new { date = date.ToString("yyyy-MM-dd"), low = d.Low, high = d.High, icon = host + "weather/icons/" + d.Icon + ".png" });
            }
            return new { days = list };
        }

        /// <summary>A new day: a random low, a high above it and one of the icons.</summary>
        Day MakeDay()
        {
            int low = rnd.Next(-10, 26);
            return new Day { Low = low, High = low + rnd.Next(2, 12), Icon = new[] { "sun", "cloud", "rain", "snow" }[rnd.Next(4)] };
        }

        /// <summary>A PNG of n×n cells drawn from a hash of the key.</summary>
        static byte[] Png(string key, int n)
        {
            byte[] hash;
            using (var sha = SHA256.Create()) hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            const int cell = 8;
            using (var bmp = new Bitmap(n * cell, n * cell))
            using (var g = Graphics.FromImage(bmp))
            using (var ms = new MemoryStream())
            {
                g.Clear(Color.White);
                for (int i = 0; i < n * n; i++)
                    if ((hash[(i / 8) % hash.Length] >> (i % 8) & 1) == 1)
                        g.FillRectangle(Brushes.Black, i % n * cell, i / n * cell, cell, cell);
                bmp.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        static string NewId() => Guid.NewGuid().ToString("N");
    }

    static class Program
    {
        static void Main(string[] args)
        {
            var plain = new List<string>();
            int httpsPort = 0;
            string radicale = null;
            for (int i = 0; i < args.Length; i++)
                if (args[i] == "--https") httpsPort = int.Parse(args[++i]);
                else if (args[i] == "--radicale") radicale = args[++i];
                else plain.Add(args[i]);
            int port = plain.Count > 0 ? int.Parse(plain[0]) : 8080;
            using (var s = new StandIn(port, httpsPort, radicale))
            {
                if (plain.Count > 1) s.FeedVersion = plain[1];
                s.Start();
                Console.WriteLine("Service stand-in at " + s.BaseUrl + (httpsPort != 0 ? " and https://127.0.0.1:" + httpsPort + "/" : "")
                    + (radicale != null ? ", calendars at " + radicale : "") + " (Ctrl+C to stop)");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
