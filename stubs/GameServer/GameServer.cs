// Game server stand-in: plays the part of the game's HTTP server (posts dispatched on op, downloads).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
    public class GameServer
    {
        public JObject State;
        private readonly string folder;
        private readonly Dictionary<int, Func<JObject, JObject>> handlers = new Dictionary<int, Func<JObject, JObject>>();
        private readonly object gate = new object();
        private HttpListener listener;
        private Thread loop;

        public GameServer(string folder)
        {
            this.folder = Path.GetFullPath(folder);
            State = JObject.Parse(File.ReadAllText(Path.Combine(this.folder, "data", "player.json")));
            // Each feature's handlers: a static Register(GameServer) in a file of its own.
            foreach (Type t in typeof(GameServer).Assembly.GetTypes())
            {
                System.Reflection.MethodInfo register = t.GetMethod("Register", new[] { typeof(GameServer) });
                if (register != null && register.IsStatic) register.Invoke(null, new object[] { this });
            }
        }

        public void Register(int op, Func<JObject, JObject> handler)
        {
            lock (gate) handlers[op] = handler;
        }

        public int Start(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            loop = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
            loop.Start();
            return port;
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Close();
            listener = null;
        }

        private void Loop()
        {
            HttpListener l = listener;
            while (l != null && l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); }
                catch (Exception) { break; }
                lock (gate) Handle(ctx);
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            string path = Uri.UnescapeDataString(req.Url.AbsolutePath);
            string note = "";
            int status = 200;
            byte[] body;
            try
            {
                if (req.HttpMethod == "POST")
                {
                    string form;
                    using (StreamReader r = new StreamReader(req.InputStream, Encoding.UTF8)) form = r.ReadToEnd();
                    JObject request = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(PostField(form))));
                    int op = (int?)request["op"] ?? 0;
                    note = "op " + op;
                    JObject reply;
                    if (handlers.TryGetValue(op, out Func<JObject, JObject> handler)) reply = handler(request);
                    else
                    {
                        Console.WriteLine("GameServer: unknown op " + op + " " + request.ToString(Formatting.None));
                        reply = new JObject { ["result"] = 1 };
                    }
                    body = Encoding.ASCII.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(reply.ToString(Formatting.None))));
                    ctx.Response.ContentType = "text/plain";
                }
                else
                {
                    string file = MapFile(path);
                    if (file == null) status = 403;
                    else if (!File.Exists(file)) status = 404;
                    body = status == 200 ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes(status == 403 ? "forbidden" : "not found");
                    ctx.Response.ContentType = status == 200 ? "application/octet-stream" : "text/plain";
                }
            }
            catch (Exception e)
            {
                status = 400;
                note = e.GetType().Name + ": " + e.Message;
                body = Encoding.UTF8.GetBytes("bad request");
            }
            Console.WriteLine("GameServer: " + req.HttpMethod + " " + path + " " + status + " " + body.Length + "B " + note);
            try
            {
                ctx.Response.StatusCode = status;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }
        }

        // The client does not URL-encode the Base64, so '+' stays '+' unless the value was escaped.
        private static string PostField(string form)
        {
            int start = form.StartsWith("post=") ? 5 : form.IndexOf("&post=") + 6;
            if (start < 5) throw new FormatException("no post field");
            int end = form.IndexOf('&', start);
            string value = end < 0 ? form.Substring(start) : form.Substring(start, end - start);
            if (value.Contains('%')) value = WebUtility.UrlDecode(value).Replace(' ', '+');
            return value.Trim();
        }

        // Null for a refused path; otherwise the file it names (which may not exist).
        private string MapFile(string path)
        {
            if (path.Contains("..")) return null;
            foreach (string prefix in new[] { "/asset/android/", "/mm_loyal_ext/" })
                if (path.StartsWith(prefix) && path.Length > prefix.Length)
                    return Path.Combine(folder, prefix.Trim('/').Replace('/', Path.DirectorySeparatorChar),
                        path.Substring(prefix.Length).Replace('/', Path.DirectorySeparatorChar));
            return "";
        }
    }
}
