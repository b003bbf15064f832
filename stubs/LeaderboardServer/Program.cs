// Stand-in for the online leaderboard and poll servers the scripts call. It keeps scores and poll
// answers in memory while it runs and speaks the same URL form:
//   GET /lb/{privateCode}/add/{name}/{score}   adds a score (a name keeps its best one) -> "OK"
//   GET /lb/{publicCode}/json/{n}              that board's best n entries, best first, as JSON
//   GET /poll/?poll=true|false                 counts an answer -> the counts, "true=1 false=0"
//   GET /poll/count                            the counts
// Command line: --port N --board PRIVATECODE=PUBLICCODE [--board PRIVATECODE=PUBLICCODE ...]
// (--port 0 picks a free port). It listens on http://127.0.0.1:N/, prints one line
// "listening on http://127.0.0.1:N/" when ready, logs each request, and stops on stdin EOF, Ctrl+C
// or when killed. Server can also be started in-process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace LeaderboardServer
{
    public class Server
    {
        private class Entry
        {
            public string Name;
            public int Score;
            public long Order;
        }

        private readonly object gate = new object();
        private readonly Dictionary<string, string> privateToPublic;
        private readonly Dictionary<string, Dictionary<string, Entry>> boards = new Dictionary<string, Dictionary<string, Entry>>();
        private long order;
        private int pollTrue;
        private int pollFalse;
        private HttpListener listener;

        /// <param name="privateToPublic">Which private code writes to which public code.</param>
        public Server(IDictionary<string, string> privateToPublic)
        {
            this.privateToPublic = new Dictionary<string, string>(privateToPublic);
            foreach (string publicCode in this.privateToPublic.Values)
            {
                boards[publicCode] = new Dictionary<string, Entry>();
            }
        }

        public int Port { get; private set; }

        public string Prefix
        {
            get { return "http://127.0.0.1:" + Port + "/"; }
        }

        /// <summary>
        /// Starts listening on 127.0.0.1:port; port 0 picks a free port (see Port).
        /// </summary>
        public void Start(int port)
        {
            for (int attempt = 1; ; attempt++)
            {
                int candidate = port != 0 ? port : FreePort();
                HttpListener l = new HttpListener();
                l.Prefixes.Add("http://127.0.0.1:" + candidate + "/");
                try
                {
                    l.Start();
                }
                catch (HttpListenerException) when (port == 0 && attempt < 10)
                {
                    l.Close();
                    continue;
                }
                listener = l;
                Port = candidate;
                break;
            }
            Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            listener.Close();
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task AcceptLoop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                catch (Exception)
                {
                    continue;
                }
                _ = Task.Run(() => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string rawUrl = context.Request.RawUrl;
            int status;
            string body;
            string contentType = "text/plain; charset=utf-8";
            try
            {
                status = Route(rawUrl, out body, ref contentType);
            }
            catch (Exception e)
            {
                status = 500;
                body = e.Message;
            }
            Console.WriteLine(context.Request.HttpMethod + " " + rawUrl + " -> " + status);
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = contentType;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away or the server is stopping.
            }
        }

        private int Route(string rawUrl, out string body, ref string contentType)
        {
            string path = rawUrl;
            string query = string.Empty;
            int q = rawUrl.IndexOf('?');
            if (q >= 0)
            {
                path = rawUrl.Substring(0, q);
                query = rawUrl.Substring(q + 1);
            }
            string[] parts = path.Split('/');

            if (parts.Length == 6 && parts[0] == string.Empty && parts[1] == "lb" && parts[3] == "add")
            {
                return Add(Uri.UnescapeDataString(parts[2]), Uri.UnescapeDataString(parts[4]), parts[5], out body);
            }
            if (parts.Length == 5 && parts[0] == string.Empty && parts[1] == "lb" && parts[3] == "json")
            {
                contentType = "application/json; charset=utf-8";
                return Top(Uri.UnescapeDataString(parts[2]), parts[4], out body);
            }
            if (path == "/poll/" || path == "/poll")
            {
                return Poll(query, out body);
            }
            if (path == "/poll/count")
            {
                body = Counts();
                return 200;
            }
            body = "Not Found";
            return 404;
        }

        private int Add(string privateCode, string name, string scoreText, out string body)
        {
            string publicCode;
            if (!privateToPublic.TryGetValue(privateCode, out publicCode))
            {
                body = "unknown code";
                return 404;
            }
            int score;
            if (name.Length == 0 || !int.TryParse(scoreText, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out score))
            {
                body = "bad name or score";
                return 400;
            }
            lock (gate)
            {
                Dictionary<string, Entry> board = boards[publicCode];
                Entry entry;
                if (!board.TryGetValue(name, out entry))
                {
                    board[name] = new Entry { Name = name, Score = score, Order = ++order };
                }
                else if (score > entry.Score)
                {
                    entry.Score = score;
                    entry.Order = ++order;
                }
            }
            body = "OK";
            return 200;
        }

        /// <summary>
        /// {"dreamlo":{"leaderboard":{"entry":[{"name":"..","score":".."}, ..]}}}; entry is a single
        /// object when there is one entry, and leaderboard is null when there are none.
        /// </summary>
        private int Top(string publicCode, string countText, out string body)
        {
            int n;
            if (!int.TryParse(countText, NumberStyles.None, CultureInfo.InvariantCulture, out n))
            {
                body = "bad count";
                return 400;
            }
            List<Entry> top;
            lock (gate)
            {
                Dictionary<string, Entry> board;
                if (!boards.TryGetValue(publicCode, out board))
                {
                    body = "unknown code";
                    return 404;
                }
                top = board.Values
                    .OrderByDescending(e => e.Score)
                    .ThenBy(e => e.Order)
                    .Take(n)
                    .Select(e => new Entry { Name = e.Name, Score = e.Score })
                    .ToList();
            }

            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter json = new Utf8JsonWriter(stream))
                {
                    json.WriteStartObject();
                    json.WriteStartObject("dreamlo");
                    if (top.Count == 0)
                    {
                        json.WriteNull("leaderboard");
                    }
                    else
                    {
                        json.WriteStartObject("leaderboard");
                        if (top.Count == 1)
                        {
                            json.WritePropertyName("entry");
                            WriteEntry(json, top[0]);
                        }
                        else
                        {
                            json.WriteStartArray("entry");
                            foreach (Entry e in top)
                            {
                                WriteEntry(json, e);
                            }
                            json.WriteEndArray();
                        }
                        json.WriteEndObject();
                    }
                    json.WriteEndObject();
                    json.WriteEndObject();
                }
                body = Encoding.UTF8.GetString(stream.ToArray());
            }
            return 200;
        }

        private static void WriteEntry(Utf8JsonWriter json, Entry e)
        {
            json.WriteStartObject();
            json.WriteString("name", e.Name);
            json.WriteString("score", e.Score.ToString(CultureInfo.InvariantCulture));
            json.WriteEndObject();
        }

        private int Poll(string query, out string body)
        {
            foreach (string pair in query.Split('&'))
            {
                if (!pair.StartsWith("poll=", StringComparison.Ordinal))
                {
                    continue;
                }
                string answer = Uri.UnescapeDataString(pair.Substring(5));
                lock (gate)
                {
                    if (answer == "true")
                    {
                        pollTrue++;
                    }
                    else if (answer == "false")
                    {
                        pollFalse++;
                    }
                    else
                    {
                        body = "bad answer";
                        return 400;
                    }
                    body = Counts();
                }
                return 200;
            }
            body = Counts();
            return 200;
        }

        private string Counts()
        {
            lock (gate)
            {
                return "true=" + pollTrue + " false=" + pollFalse;
            }
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = -1;
            Dictionary<string, string> boards = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string value = args[i + 1];
                int eq = value.IndexOf('=');
                int p;
                if (args[i] == "--port" && int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out p) && p <= 65535)
                {
                    port = p;
                }
                else if (args[i] == "--board" && eq > 0 && eq < value.Length - 1)
                {
                    boards[value.Substring(0, eq)] = value.Substring(eq + 1);
                }
                else
                {
                    return Usage();
                }
            }
            if (args.Length % 2 != 0 || port < 0 || boards.Count == 0)
            {
                return Usage();
            }

            Server server = new Server(boards);
            try
            {
                server.Start(port);
            }
            catch (HttpListenerException e)
            {
                Console.Error.WriteLine("cannot listen on port " + port + ": " + e.Message);
                return 1;
            }

            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            Thread stdin = new Thread(() =>
            {
                while (Console.In.ReadLine() != null)
                {
                }
                stop.Set();
            });
            stdin.IsBackground = true;
            stdin.Start();

            Console.WriteLine("listening on " + server.Prefix);
            stop.Wait();
            server.Stop();
            return 0;
        }

        private static int Usage()
        {
            Console.Error.WriteLine("usage: LeaderboardServer --port N --board PRIVATECODE=PUBLICCODE [--board PRIVATECODE=PUBLICCODE ...]");
            return 2;
        }
    }
}
