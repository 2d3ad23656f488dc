// Stand-in for UnityEngine.WWW: http and https through HttpClient (POST when given form data),
// file:// URLs and plain paths from disk. Host names in Engine.Hosts are mapped to this machine.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private volatile bool done;
        private byte[] data;
        private long received, total;
        public string url { get; private set; }
        public string error { get; private set; }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://")) Task.Run(() => Fetch(Map(url), postData));
            else
            {
                string path = url.StartsWith("file://") ? url.Substring(7) : url;
                if (File.Exists(path)) data = File.ReadAllBytes(path);
                else error = "Couldn't open file " + path;
                done = true;
            }
        }

        static string Map(string url)
        {
            Uri u = new Uri(url);
            string to;
            if (!Engine.Hosts.TryGetValue(u.Authority, out to) && !Engine.Hosts.TryGetValue(u.Host, out to)) return url;
            return "http://" + to + u.PathAndQuery;
        }

        async Task Fetch(string url, byte[] postData)
        {
            try
            {
                HttpResponseMessage resp;
                if (postData == null) resp = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
                else
                {
                    ByteArrayContent body = new ByteArrayContent(postData);
                    body.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    resp = await client.PostAsync(url, body);
                }
                total = resp.Content.Headers.ContentLength ?? 0;
                using (Stream s = await resp.Content.ReadAsStreamAsync())
                using (MemoryStream ms = new MemoryStream())
                {
                    byte[] buf = new byte[8192];
                    int n;
                    while ((n = await s.ReadAsync(buf, 0, buf.Length)) > 0) { ms.Write(buf, 0, n); received += n; }
                    data = ms.ToArray();
                }
                if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception ex)
            {
                error = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
            }
            done = true;
        }

        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : total > 0 ? (float)received / total : 0f; } }
        public byte[] bytes { get { return done ? data ?? new byte[0] : new byte[0]; } }
        public string text { get { return done && data != null ? Encoding.UTF8.GetString(data) : done ? "" : null; } }
        public Texture2D texture { get { return new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(url) }; } }
        public AssetBundle assetBundle { get { return done && error == null ? new AssetBundle { data = data, name = Path.GetFileNameWithoutExtension(new Uri(url, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(url).AbsolutePath : url) } : null; } }
        /// <summary>
        /// Empty in this stub; in Unity, Dispose stops a download that is still running and
        /// releases its resources.
        /// </summary>
        public void Dispose() { }
    }
}
