// Stand-in for the game engine's API (UnityEngine), headless: a real HTTP GET on a background task, through the default proxy.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        volatile bool done;
        byte[] data = new byte[0];
        string failure;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(Fetch);
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return done; }
        }

        // null when the request succeeded
        public string error
        {
            get { return done ? failure : null; }
        }

        public byte[] bytes
        {
            get { return done ? data : new byte[0]; }
        }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        async Task Fetch()
        {
            try
            {
                IWebProxy proxy = WebRequest.DefaultWebProxy;
                // A request that takes longer than 30 seconds fails here, with the exception's
                // message as its error; Unity's WWW sets no such time limit.
                using (HttpClientHandler handler = new HttpClientHandler { Proxy = proxy, UseProxy = proxy != null })
                using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) })
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            done = true;
        }

        // The engine frees the request's native resources; the stand-in holds none.
        public void Dispose()
        {
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }
}
