// Stand-in for the phone's Java activity (UnityPlayer.currentActivity): the methods the game calls through
// AndroidJavaObject.Call, answering as the APK would, with the game server at GAME_SERVER_HOST (else the fixed address).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal class UnityPlayerActivity
    {
        // the values the APK declares (as src/myData.cs's defaults)
        const string GameVer = "1.7", Channel = "10002", GameUid = "9", Merchant = "0";
        static readonly string[] Paths = { "getNotice.do", "mailList.do", "getCs.do", "getServerTime.do", "getCdKey.do", "getLotteryInfo.do", "getLotteryPlay.do", "getLotteryPhone.do" };
        static readonly HttpClient http = new HttpClient();

        /// <summary>
        /// The runnable runs at once on the calling thread; Android's runOnUiThread does so only
        /// when called on the UI thread and otherwise posts it to the UI thread's queue.
        /// </summary>
        public void runOnUiThread(AndroidJavaRunnable r)
        {
            r();
        }

        /// <summary>The install's uid: made once, kept in a file.</summary>
        static string Uid()
        {
            string file = Path.Combine(Application.persistentDataPath, "uid.txt");
            if (!File.Exists(file))
                File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
            return File.ReadAllText(file).Trim();
        }

        public void getUID(string objectName, string method)
        {
            GameObject.Find(objectName).SendMessage(method, Uid() + "~" + GameVer + "~" + Channel + "~" + GameUid + "~" + Merchant + "~");
        }

        public void UpNet(string objectName, string method, int type, string arg)
        {
            StringBuilder json = new StringBuilder("{");
            Add(json, "uid", Uid()); Add(json, "gameUid", GameUid); Add(json, "channel", Channel);
            Add(json, "gameVer", GameVer); Add(json, "merchant", Merchant);
            if (type == 1) Add(json, "mails", arg);
            if (type == 4) Add(json, "key", arg);
            if (type == 7) { string[] pd = arg.Split(';'); Add(json, "phone", pd[0]); Add(json, "item", pd[1]); }
            json[json.Length - 1] = '}';
            string host = Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "203.0.113.10";
            string url = "http://" + host + ":8088/JalleNix-Game/app/gameApp!" + Paths[type] + "?sdkconfig=" + Uri.EscapeDataString(json.ToString());
            int start = EngineLoop.Generation;
            Task.Run(async () =>
            {
                string body;
                try
                {
                    HttpResponseMessage res = await http.GetAsync(url);
                    body = res.StatusCode == System.Net.HttpStatusCode.OK ? await res.Content.ReadAsStringAsync() : "error";
                }
                catch (Exception)
                {
                    body = "error";
                }
                if (start == EngineLoop.Generation)
                    EngineLoop.Post(() => GameObject.Find(objectName).SendMessage(method, body));
            });
        }

        static void Add(StringBuilder json, string key, string value)
        {
            json.Append('"').Append(key).Append("\":\"");
            foreach (char c in value)
            {
                if (c == '"' || c == '\\') json.Append('\\').Append(c);
                else if (c < ' ') json.Append("\\u").Append(((int)c).ToString("x4"));
                else json.Append(c);
            }
            json.Append("\",");
        }

        public void InitSDK()
        {
            Console.WriteLine("[phone] InitSDK: the payment and analytics SDKs would start here");
        }

        public void moreGame()
        {
            Console.WriteLine("[phone] moreGame: the more-games page would open here");
        }
    }
}
