// Stand-in for the game's server: answers every path of src/HttpDelegate/MySrvicesUrl.cs on 127.0.0.1
// in the shapes that MyHttpCallback and MyHttp parse, from the plain files in a data folder.
// Usage: GameServer [dataDir] [port=8088] [imagePort=8081]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string dir;
        readonly Random random = new Random();
        readonly HashSet<string> spentCdks = new HashSet<string>();
        readonly Dictionary<string, (long ram, string json)> users = new Dictionary<string, (long, string)>();
        /// <summary>The wheel winners' "phone;item" as they came in.</summary>
        public readonly List<string> Phones = new List<string>();

        Server(string dataDir) { dir = dataDir; }

        public static Server Start(string dataDir, int port = 8088, int imagePort = 8081)
        {
            Server s = new Server(dataDir);
            s.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            s.listener.Prefixes.Add("http://127.0.0.1:" + imagePort + "/");
            s.listener.Start();
            Task.Run(s.Loop);
            return s;
        }

        public void Dispose() { listener.Close(); }

        public static void Main(string[] args)
        {
            string dataDir = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "data");
            int port = args.Length > 1 ? int.Parse(args[1]) : 8088;
            int imagePort = args.Length > 2 ? int.Parse(args[2]) : 8081;
            using (Start(dataDir, port, imagePort))
            {
                Console.WriteLine("GameServer on 127.0.0.1:" + port + " and :" + imagePort + ", data " + Path.GetFullPath(dataDir));
                Thread.Sleep(Timeout.Infinite);
            }
        }

        async Task Loop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch (Exception) { return; } // stopped
                try { Answer(ctx); }
                catch (Exception e) { Console.WriteLine("GameServer: " + ctx.Request.RawUrl + " " + e.Message); ctx.Response.StatusCode = 500; }
                ctx.Response.Close();
            }
        }

        /// <summary>Data files may hold comment lines starting with '#' (mails.json: // comments).</summary>
        string Data(string name) { return File.ReadAllText(Path.Combine(dir, name)); }

        string[] Lines(string name)
        {
            return Data(name).Split('\n').Select(l => l.Trim('\r')).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray();
        }

        static string Q(string s) { return JsonSerializer.Serialize(s); }

        void Answer(HttpListenerContext ctx)
        {
            // The game puts raw JSON after the first '=' (sdkconfig= or json=), so read it from the raw url.
            string raw = ctx.Request.RawUrl;
            string path = raw.Split('?')[0];
            string name = path.Substring(path.LastIndexOfAny(new[] { '!', '/' }) + 1);
            int eq = raw.IndexOf('=');
            string arg = eq < 0 ? "" : Uri.UnescapeDataString(raw.Substring(eq + 1));
            string body = new StreamReader(ctx.Request.InputStream).ReadToEnd().Trim();
            Func<string, string> cfg = key => JsonDocument.Parse(arg).RootElement.GetProperty(key).ToString();
            switch (name)
            {
                case "getServerTime.do":
                    Send(ctx, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString());
                    break;
                case "getCs.do":
                    Send(ctx, "{\"code\":0,\"object\":" + Q(Lines("switches.txt")[0]) + "}");
                    break;
                case "mailList.do":
                    string[] old = cfg("mails").Split(',');
                    IEnumerable<JsonElement> mails = JsonDocument.Parse(Data("mails.json"), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }).RootElement.EnumerateArray()
                        .Where(m => !old.Contains(m.GetProperty("id").ToString()));
                    Send(ctx, "{\"code\":0,\"object\":[" + string.Join(",", mails.Select(m => m.GetRawText())) + "]}");
                    break;
                case "getNotice.do":
                    Send(ctx, "{\"code\":0,\"object\":" + JsonSerializer.Serialize(Lines("notices.txt")) + "}");
                    break;
                case "getCdKey.do":
                    string key = cfg("key");
                    string reward = Lines("cdk.txt").Select(l => l.Split(' ', 2)).Where(p => p[0] == key).Select(p => p[1].Trim()).FirstOrDefault();
                    Send(ctx, reward != null && spentCdks.Add(key) ? "{\"code\":0,\"object\":" + Q(reward) + "}" : "{\"code\":1}");
                    break;
                case "getLotteryInfo.do":
                    string[] lottery = Lines("lottery.txt");
                    Send(ctx, "{\"code\":0,\"text\":" + Q(lottery[0]) + ",\"info\":" + JsonSerializer.Serialize(lottery.Skip(1)) + "}");
                    break;
                case "getLotteryPlay.do":
                    // each prize line is "a,weight": the server picks one by weight
                    int[] weights = Lines("lottery.txt").Skip(1).Select(l => int.Parse(l.Split(',')[1].Trim())).ToArray();
                    int roll = random.Next(weights.Sum()), index = 0;
                    while (roll >= weights[index]) roll -= weights[index++];
                    Send(ctx, "{\"code\":0,\"index\":" + index + "}");
                    break;
                case "getLotteryPhone.do":
                    Phones.Add(cfg("phone") + ";" + cfg("item"));
                    Console.WriteLine("GameServer: wheel winner uid " + cfg("uid") + " phone " + cfg("phone") + " item " + cfg("item"));
                    Send(ctx, "{\"code\":0}");
                    break;
                case "syncUser.do":
                    // the newer save (larger ram) wins: send back the kept one, or keep the one sent
                    string uid = cfg("uid");
                    long ram = long.Parse(cfg("ram"));
                    if (users.TryGetValue(uid, out var kept) && kept.ram > ram)
                        Send(ctx, "{\"code\":0,\"object\":{\"user\":" + kept.json + "}}");
                    else
                    {
                        users[uid] = (ram, arg);
                        Send(ctx, "{\"code\":0,\"object\":{}}");
                    }
                    break;
                case "getUpFiles.do":
                    // update.txt: the newest files version, then one file name a line (id = line number)
                    string[] up = Lines("update.txt");
                    Send(ctx, "{\"code\":0,\"object\":{\"newVer\":" + Q(up[0]) + ",\"fileVOs\":["
                        + string.Join(",", up.Skip(1).Select((f, i) => "{\"id\":" + (i + 1) + ",\"name\":" + Q(f) + "}")) + "]}}");
                    break;
                case "getFile.do":
                    Send(ctx, File.ReadAllBytes(Path.Combine(dir, "files", Lines("update.txt")[int.Parse(cfg("id"))])));
                    break;
                case "DownLoadServlet":
                    // ad.txt: "a@b@<ver>@<imagePath>"; "1" when the client already has that version
                    string ad = Lines("ad.txt")[0];
                    Send(ctx, body == ad.Split('@')[2] ? "1" : ad);
                    break;
                case "DownLoad8NameServlet":
                    Send(ctx, File.ReadAllBytes(Path.Combine(dir, Path.GetFileName(body))));
                    break;
                default:
                    ctx.Response.StatusCode = 404;
                    break;
            }
        }

        static void Send(HttpListenerContext ctx, string text) { Send(ctx, Encoding.UTF8.GetBytes(text)); }

        static void Send(HttpListenerContext ctx, byte[] bytes)
        {
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
