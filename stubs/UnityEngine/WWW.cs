// Stand-in for Unity's WWW (the legacy web request a coroutine yields on): the constructor starts
// an HTTP GET at once, and isDone, text and error report its outcome.
//
// Setting: the environment variable UNITY_STUB_HOSTS, read at each request, maps host names the
// scripts name to addresses on this machine, as "host=address[,host=address...]", for example
// "example.com=127.0.0.1:5123,other.example=127.0.0.1:5124". A request to a mapped host goes to
// http://ADDRESS plus the original path and query, whatever the original scheme. A host it does not
// map is requested as written.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false })
        {
            Timeout = TimeSpan.FromSeconds(10)
        };

        private volatile bool done;
        private string body;
        private string failure;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(Fetch);
        }

        public string url { get; }

        public bool isDone
        {
            get { return done; }
        }

        /// <summary>
        /// The response body; empty until done, and when no response arrived.
        /// </summary>
        public string text
        {
            get { return done ? body : string.Empty; }
        }

        /// <summary>
        /// Null on success (and while pending); otherwise "404 Not Found" style for an HTTP error
        /// status, or the exception message when the request failed.
        /// </summary>
        public string error
        {
            get { return done ? failure : null; }
        }

        public override bool keepWaiting
        {
            get { return !done; }
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }

        private async Task Fetch()
        {
            body = string.Empty;
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(MapHost(url)))
                {
                    body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        failure = (int)response.StatusCode + " " + (response.ReasonPhrase ?? response.StatusCode.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            done = true;
        }

        private static Uri MapHost(string url)
        {
            Uri uri = new Uri(url);
            string setting = Environment.GetEnvironmentVariable("UNITY_STUB_HOSTS");
            if (string.IsNullOrEmpty(setting))
            {
                return uri;
            }
            foreach (string pair in setting.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && string.Equals(pair.Substring(0, eq).Trim(), uri.Host, StringComparison.OrdinalIgnoreCase))
                {
                    return new Uri("http://" + pair.Substring(eq + 1).Trim() + uri.PathAndQuery);
                }
            }
            return uri;
        }
    }
}
