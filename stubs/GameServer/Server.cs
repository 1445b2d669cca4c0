// Stand-in for the game's server: answers the client's actions over HTTP on loopback from an in-memory world (seed.json).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Server
    {
        public static JObject World;
        static HttpListener listener;
        static Stopwatch clock = new Stopwatch();
        static readonly object sync = new object();
        static readonly HashSet<string> noSession = new HashSet<string> { "login", "register", "checkUsername", "fastRegister" };

        public static void Main()
        {
            Start(Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8787/");
            Console.WriteLine("Game server stand-in at " + listener.Prefixes.First());
            Thread.Sleep(Timeout.Infinite);
        }

        public static string Start(string baseUrl = null)
        {
            Stop();
            ResetWorld();
            if (baseUrl == null)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                baseUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
                probe.Stop();
            }
            listener = new HttpListener();
            listener.Prefixes.Add(baseUrl);
            listener.Start();
            var l = listener;
            new Thread(() => Serve(l)) { IsBackground = true }.Start();
            return baseUrl;
        }

        public static void Stop()
        {
            if (listener == null) return;
            listener.Close();
            listener = null;
        }

        public static void ResetWorld()
        {
            var path = Path.Combine(AppContext.BaseDirectory, "seed.json");
            if (!File.Exists(path)) path = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "seed.json");
            World = JObject.Parse(File.ReadAllText(path));
            clock.Restart();
        }

        /// <summary>Server seconds: the seed's "time" plus the seconds since the world was loaded.</summary>
        public static int Now()
        {
            return (int)World["time"] + (int)clock.Elapsed.TotalSeconds;
        }

        static void Serve(HttpListener l)
        {
            while (l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); } catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Answer(ctx));
            }
        }

        static void Answer(HttpListenerContext ctx)
        {
            object reply;
            try
            {
                var form = HttpUtility.ParseQueryString(ctx.Request.Url.Query);
                if (ctx.Request.HasEntityBody)
                    using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                        form.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
                lock (sync) reply = Dispatch(ctx.Request.Url.AbsolutePath.Trim('/').Split('/'), form);
            }
            catch (Exception e)
            {
                reply = Actions.Err("Server error: " + e.Message, "500");
            }
            var raw = reply as RawReply;
            var bytes = Encoding.UTF8.GetBytes(raw != null ? raw.Text : JsonConvert.SerializeObject(reply));
            try
            {
                ctx.Response.ContentType = raw != null ? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length); ctx.Response.Close();
            }
            catch { }   // the listener was stopped (the next test's Start) while this request ran
        }

        static object Dispatch(string[] parts, NameValueCollection form)
        {
            var r = new Request { Form = form, World = World };
            if (parts.Length == 2 && parts[0] == "auth")
                r.Action = parts[1];
            else if (parts.Length == 3 && (parts[1] == "logistics" || parts[1] == "map"))
            {
                r.WorldId = parts[0];
                r.Action = parts[2];
                if (!World["worlds"].Any(w => (string)w["id"] == r.WorldId))
                    return Actions.Err("Unknown world: " + r.WorldId, "404");
            }
            else
                return Actions.Err("Unknown path: /" + string.Join("/", parts), "404");

            var method = typeof(Actions).GetMethod(r.Action, BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(Request) }, null);
            if (method == null)
                return Actions.Err("Unknown action: " + r.Action, "404");
            if (!noSession.Contains(r.Action))
            {
                // The session fields come last: a caller's own user_id/token field keeps the first value.
                string id = r.Session("user_id"), token = r.Session("token");
                r.User = (JObject)World["users"].FirstOrDefault(u => (string)u["id"] == id && (string)u["RUNNING_TOKEN"] == token && token != "");
                if (r.User == null)
                    return Actions.Err("Invalid session, please log in again", "401");
                r.User["last_online"] = Now();
                // one clock on each full hour while below 10, as the client's header counts it
                int hour = Now() / 3600, last = (int?)r.User["clock_hour"] ?? hour;
                if ((int)r.User["clock"] < 10) r.User["clock"] = Math.Min(10, (int)r.User["clock"] + hour - last);
                r.User["clock_hour"] = hour;
            }
            try { return method.Invoke(null, new object[] { r }); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
    }

    public class Request
    {
        public NameValueCollection Form;
        public JObject World;
        /// <summary>The session's account (null for the login/registration actions).</summary>
        public JObject User;
        public string WorldId;
        public string Action;

        /// <summary>A form field, or "" when absent.</summary>
        public string this[string key] { get { var v = Form.GetValues(key); return v == null ? "" : v[0]; } }

        internal string Session(string key) { var v = Form.GetValues(key); return v == null ? "" : v[v.Length - 1]; }
    }

    public class RawReply
    {
        public string Text;
    }

    public partial class Actions
    {
        public static object Ok(object data, string message = "")
        {
            return new JObject { ["status"] = "success", ["message"] = message, ["data"] = data == null ? new JObject() : JToken.FromObject(data) };
        }

        public static object Err(string message, string code = "")
        {
            return new JObject { ["status"] = "error", ["message"] = message, ["code"] = code };
        }

        public static object Raw(string text)
        {
            return new RawReply { Text = text };
        }
    }
}
