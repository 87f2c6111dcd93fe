// Stand-in for the YouTube server, which is not reachable here. Usage: YouTube.exe PORT FOLDER.
// FOLDER holds one subfolder per video id, with the video's title in title.txt and one file per
// format named ITAG.QUALITY.EXTENSION (18.medium.mp4, say). It answers get_video_info?video_id=ID
// the way YouTube's classic request did, and serves the files at the stream urls it hands out.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace YouTube
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = "http://127.0.0.1:" + args[0] + "/";
            string folder = args[1];
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerResponse response = context.Response;
                string path = context.Request.Url.AbsolutePath.TrimStart('/');
                string file = Path.Combine(folder, Uri.UnescapeDataString(path));
                if (path == "get_video_info")
                {
                    string id = context.Request.QueryString["video_id"] ?? string.Empty;
                    byte[] body = Encoding.UTF8.GetBytes(VideoInfo(prefix, Path.Combine(folder, id), id));
                    response.ContentType = "application/x-www-form-urlencoded";
                    response.OutputStream.Write(body, 0, body.Length);
                }
                else if (File.Exists(file))
                {
                    response.ContentLength64 = new FileInfo(file).Length;
                    using (FileStream input = File.OpenRead(file))
                    {
                        input.CopyTo(response.OutputStream);
                    }
                }
                else
                {
                    response.StatusCode = 404;
                }
                response.Close();
            }
        }

        private static string VideoInfo(string prefix, string videoFolder, string id)
        {
            if (id.Length == 0 || !Directory.Exists(videoFolder))
            {
                return "status=fail&reason=" + Uri.EscapeDataString("This video is unavailable.");
            }

            var streams = Directory.GetFiles(videoFolder).Select(Path.GetFileName).Where(f => f != "title.txt").OrderBy(f => f).Select(f =>
            {
                string[] parts = f.Split('.');
                return "itag=" + parts[0] + "&url=" + Uri.EscapeDataString(prefix + id + "/" + Uri.EscapeDataString(f))
                    + "&type=" + Uri.EscapeDataString("video/" + parts[2]) + "&quality=" + parts[1];
            });
            return "status=ok&title=" + Uri.EscapeDataString(File.ReadAllText(Path.Combine(videoFolder, "title.txt")).Trim())
                + "&url_encoded_fmt_stream_map=" + Uri.EscapeDataString(string.Join(",", streams));
        }
    }
}
