// Stand-in for UnityEngine.WWW (Unity 4): an HTTP request in the background; host names map to loopback ports by engine.settings.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        byte[] data = new byte[0];
        string err;
        Texture2D tex;

        public WWW(string url) { Begin(url, null); }
        public WWW(string url, WWWForm form) { Begin(url, form.data); }
        public WWW(string url, byte[] postData) { Begin(url, postData); }

        public bool isDone { get { return done; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }
        public string text { get { return done ? Encoding.UTF8.GetString(data).TrimStart('\uFEFF') : ""; } }
        /// <summary>
        /// Every access returns the same cached 2x2 Texture2D, whatever was downloaded; Unity
        /// instead decodes the downloaded image into a new texture on each access.
        /// </summary>
        public Texture2D texture { get { return tex ?? (tex = new Texture2D(2, 2)); } }
        /// <summary>
        /// The body is empty here, so a request still in flight runs on to completion; Unity's
        /// Dispose aborts such a download.
        /// </summary>
        public void Dispose() { }

        void Begin(string url, byte[] body)
        {
            Uri u;
            if (!Uri.TryCreate(url, UriKind.Absolute, out u)) { err = "Malformed URL: " + url; done = true; return; }
            string to = EngineLoop.Setting("host." + u.Authority, null) ?? EngineLoop.Setting("host." + u.Host, null);
            if (to == null && !u.IsLoopback) { err = "Cannot resolve destination host: " + u.Host; done = true; return; }
            UriBuilder target = new UriBuilder(u);
            if (to != null) { string[] hp = to.Split(':'); target.Host = hp[0]; target.Port = int.Parse(hp[1]); }
            HttpRequestMessage req = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, target.Uri);
            if (to != null) req.Headers.Host = u.Authority;
            if (body != null)
            {
                req.Content = new ByteArrayContent(body);
                req.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            }
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage res = await http.SendAsync(req))
                    {
                        data = await res.Content.ReadAsByteArrayAsync();
                        if (!res.IsSuccessStatusCode) err = (int)res.StatusCode + " " + res.ReasonPhrase;
                    }
                }
                catch (Exception e) { err = e.Message; }
                done = true;
            });
        }
    }
}
