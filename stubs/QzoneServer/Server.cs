// Stand-in for the Qzone web service (a server that can't be had here). It answers the requests
// the program makes from a folder laid out as FOLDER/<QQ>/<album folder>/<photo files> (a .mp4 file
// is a video), and is reached as an HTTP proxy, so the host names in the program stay as they are.
//   mono QzoneServer.exe PORT FOLDER
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QzoneServer
{
    public class Server
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;

        public Server(int port, string folder)
        {
            this.folder = folder;
            listener.Prefixes.Add(string.Format("http://*:{0}/", port));
        }

        public static void Main(string[] args)
        {
            new Server(int.Parse(args[0]), args[1]).Start();
            Console.WriteLine("Qzone stand-in on port {0}, answering from {1}", args[0], args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(_ => Answer(context));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            NameValueCollection query = HttpUtility.ParseQueryString(request.Url.Query);
            string self = "http://" + request.LocalEndPoint;
            string path = request.Url.AbsolutePath;
            try
            {
                if (path.EndsWith("/cgi-bin/cardshow2/dispatcher"))
                {
                    Reply(context, "text/xml", Dispatcher(self));
                }
                else if (path.EndsWith("/cgi-bin/fcg_list_album_v3"))
                {
                    Reply(context, "application/javascript", AlbumList(self, query, request.Headers["Cookie"]));
                }
                else if (path.EndsWith("/cgi-bin/floruit"))
                {
                    Reply(context, "application/javascript", query["mode"] == "3" ? Video(self, query) : PhotoList(self, query, request.Headers["Cookie"]));
                }
                else if (path.StartsWith("/photo/") && File.Exists(PhotoFile(path)))
                {
                    context.Response.ContentType = "image/jpeg";
                    byte[] bytes = File.ReadAllBytes(PhotoFile(path));
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }

        private static void Reply(HttpListenerContext context, string type, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            context.Response.ContentType = type + "; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        // The servers that hold the album list, the photo lists and the photos: all of them here.
        private static string Dispatcher(string self)
        {
            string cards = string.Concat(new[] { "qzone_photo_panalbum", "qzone_photo_panphotolist", "qzone_photo_panphotodata" }.Select(id =>
                string.Format("<card id=\"{0}\"><data><imports><import_sec name=\"local\" url=\"{1}\"/></imports></data></card>", id, self)));
            return string.Format("<instance><template dispatch_serv=\"local\"/><cardset>{0}<idcno>1</idcno></cardset></instance>", cards);
        }

        private string AlbumList(string self, NameValueCollection query, string cookies)
        {
            if (!SignedIn(query, cookies))
            {
                return "shine0_Callback({\"code\":-3000,\"message\":\"请先登录空间\"});";
            }

            string qq = query["hostUin"];
            JArray albums = new JArray();
            string owner = Path.Combine(folder, qq);
            string[] dirs = Directory.Exists(owner) ? Directory.GetDirectories(owner) : new string[0];
            foreach (string dir in dirs.OrderBy(d => d, StringComparer.Ordinal))
            {
                string[] photos = Photos(dir);
                string id = Path.GetFileName(dir);
                long newest = photos.Length == 0 ? 0 : photos.Max(p => UnixSeconds(File.GetLastWriteTimeUtc(p)));
                albums.Add(new JObject
                {
                    { "id", id },
                    { "name", id },
                    { "desc", "" },
                    { "priv", 1 },
                    { "allowAccess", 1 },
                    { "total", photos.Length },
                    { "createtime", newest },
                    { "modifytime", newest },
                    { "lastuploadtime", newest },
                    { "pre", photos.Length == 0 ? "" : PhotoUrl(self, qq, id, photos[0]) },
                });
            }
            JObject data = new JObject { { "user", new JObject { { "uin", qq } } }, { "albumList", albums } };
            return "shine0_Callback(" + new JObject { { "code", 0 }, { "data", data } }.ToString(Formatting.None) + ");";
        }

        // Whether g_tk is the token of the skey cookie sent.
        private static bool SignedIn(NameValueCollection query, string cookies)
        {
            string skey = (cookies ?? "").Split(';').Select(c => c.Trim()).Where(c => c.StartsWith("skey="))
                .Select(c => c.Substring(5)).FirstOrDefault() ?? "";
            return query["g_tk"] == Hash33(skey).ToString();
        }

        // One page of an album's photos; other floruit calls get an empty answer. A video's entry
        // gives its id and a cover address (the stand-in holds no covers) in place of the file.
        private string PhotoList(string self, NameValueCollection query, string cookies)
        {
            string qq = query["hostUin"], id = query["topicId"];
            if (string.IsNullOrEmpty(qq) || string.IsNullOrEmpty(id))
            {
                return "viewer({});";
            }
            if (!SignedIn(query, cookies))
            {
                return "viewer({\"code\":-3000,\"message\":\"请先登录空间\"});";
            }
            string dir = Path.Combine(folder, qq, id);
            string[] photos = Directory.Exists(dir) ? Photos(dir) : new string[0];
            JArray list = new JArray();
            foreach (string photo in photos.Skip(int.Parse(query["start"])).Take(int.Parse(query["num"])))
            {
                string url = PhotoUrl(self, qq, id, photo);
                bool video = photo.EndsWith(".mp4");
                string shown = video ? url.Replace("/photo/", "/cover/") : url;
                JObject entry = new JObject
                {
                    { "name", Path.GetFileNameWithoutExtension(photo) },
                    { "desc", "" },
                    { "url", shown },
                    { "surl", shown },
                    { "uploadtime", File.GetLastWriteTime(photo).ToString("yyyy-MM-dd HH:mm:ss") },
                };
                if (video)
                {
                    entry.Add("is_video", 1);
                    entry.Add("video_info", string.Join("/", qq, id, Path.GetFileName(photo)));
                }
                else
                {
                    entry.Add("origin_url", url);
                }
                list.Add(entry);
            }
            return "viewer(" + new JObject { { "code", 0 }, { "data", new JObject { { "photoList", list } } } }.ToString(Formatting.None) + ");";
        }

        // A video's download address, by the id that its photo-list entry gave.
        private string Video(string self, NameValueCollection query)
        {
            string[] parts = (query["video_id"] ?? "").Split('/');
            JArray items = new JArray();
            if (parts.Length == 3 && File.Exists(Path.Combine(folder, parts[0], parts[1], parts[2])))
            {
                items.Add(new JObject { { "video_id", query["video_id"] }, { "download_url", PhotoUrl(self, parts[0], parts[1], parts[2]) } });
            }
            return "viewer(" + new JObject { { "code", 0 }, { "data", new JObject { { "items", items } } } }.ToString(Formatting.None) + ");";
        }

        private static string[] Photos(string dir)
        {
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        private static string PhotoUrl(string self, string qq, string album, string photo)
        {
            return string.Format("{0}/photo/{1}/{2}/{3}", self, Uri.EscapeDataString(qq), Uri.EscapeDataString(album), Uri.EscapeDataString(Path.GetFileName(photo)));
        }

        private string PhotoFile(string path)
        {
            string[] parts = path.Substring("/photo/".Length).Split('/').Select(Uri.UnescapeDataString).ToArray();
            return parts.Length == 3 ? Path.Combine(folder, parts[0], parts[1], parts[2]) : "";
        }

        private static long UnixSeconds(DateTime utc)
        {
            return (long)(utc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        // The token Qzone checks as g_tk.
        private static int Hash33(string text)
        {
            int hash = 5381;
            foreach (char c in text)
            {
                hash += (hash << 5) + c;
            }
            return hash & 0x7fffffff;
        }
    }
}
