// Stand-in for Unity's WWW (a real HTTP GET, or POST with the bytes given; file:// reads the file),
// Texture2D and Sprite (they keep the image's size, read from the PNG header).
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        volatile bool done;
        byte[] body = new byte[0];
        string err;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            Task.Run(async () =>
            {
                try
                {
                    if (url.StartsWith("file://"))
                    {
                        string path = "/" + url.Substring("file://".Length).TrimStart('/');
                        if (File.Exists(path)) body = File.ReadAllBytes(path); else err = "Couldn't open file " + path;
                        return;
                    }
                    using (HttpResponseMessage r = postData == null
                        ? await client.GetAsync(url)
                        : await client.PostAsync(url, new ByteArrayContent(postData)))
                    {
                        body = await r.Content.ReadAsByteArrayAsync();
                        if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                    }
                }
                catch (Exception e) { err = e.InnerException?.Message ?? e.Message; }
                finally { done = true; }
            });
        }
        public string url { get; }
        public bool isDone { get { return done; } }
        public override bool keepWaiting { get { return !done; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return body; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(body); } }
        public Texture2D texture
        {
            get { var t = new Texture2D(2, 2); t.LoadImage(body); return t; }
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>Takes the size from a PNG's header; other data leaves an 8x8 texture, as Unity's error image.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only bytes 1 to 3 are checked and only the size is read, no pixels; JPEG data, which
            // Unity decodes, also ends as 8x8 and false here.
            bool png = data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            width = png ? data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19] : 8;
            height = png ? data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23] : 8;
            return png;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// rect and pivot are dropped; Unity's Sprite keeps them as its rect and pivot properties.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }
}
