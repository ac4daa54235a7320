using System;
using System.Data;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.Web;
using System.IO;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;


/////////////////////////////////////////////////////////////
using RegexHelper = Obremex.CommonLib.Util.RegexHelper;
using StringHelper = Obremex.CommonLib.Util.StringHelper;
using FileHelper = Obremex.CommonLib.IO.File;
using PathHelper = Obremex.CommonLib.IO.Path;
using WebRequestHelper = Obremex.CommonLib.Net.WebRequestHelper;
using ExcelIOHelper = Obremex.CommonLib.Util.ExcelIOHelper;
using PIWebRequest = Obremex.CommonLib.Net.PIWebRequest;
using Log = Obremex.CommonLib.App.Log;
using AppGlobal = Obremex.CommonLib.App.Global;




/////////////////////////////////////////////////////////////
namespace Obremex.QQAlbumBatchDownload.Gather
{
    /// <summary>
    /// One instance drives a single signed-in session. It holds the cookie container, the script
    /// host used for request tokens, and the request object whose headers are set before each call.
    /// execute runs the steps: server info, album list, photo lists, downloads, reports.
    /// </summary>
    public class QQSpaceExSite
    {
        public QQSpaceExSite()
        {
            this.cc = new CookieContainer();
        }
        
        #region 属性

        public string cookie_string = "";
        public string LastMessage { get; set; }
        public PIWebRequest webRequest = new PIWebRequest();
        public MSScriptControl.ScriptControl MSScriptControl { get; set; }
        public string ErrorMessage { get; set; }
        public CookieContainer cc { get; set; }
        public bool HasRight { get; set; }

        #endregion
        
        #region 初始化

        // 网站初始化
        public bool Init()
        {
            // The script host runs the bundled library that supplies getACSRFToken, getHash33,
            // loadfile and ptui_getuin. Init must succeed before any task runs, otherwise
            // MSScriptControl is null.
            this.MSScriptControl = new MSScriptControl.ScriptControlClass();
            // The safe subset limits the script to objects marked safe for scripting.
            this.MSScriptControl.UseSafeSubset = true;
            this.MSScriptControl.Language = "javascript";

            Log.OutputInfo("scriptSite初始化。");
            string jsfile = string.Format(@"{0}/GatherSite/QQSpaceEx/qzfl.v1.2.min.js", System.Windows.Forms.Application.StartupPath);
            bool loaded = AddCodeFromFile(jsfile);
            Log.OutputInfo("scriptSite初始化结束。");

            return loaded;
        }

        // 从文件获取脚本代码
        public bool AddCodeFromFile(string filename)
        {
            // A missing script file is reported to the user and the log, and it makes Init return
            // false.
            if (!File.Exists(filename))
            {
                GatherManager.Instance.mq.AddInfo("请指定脚本文件路径", true);

                Log.OutputError(filename + "文件不存在。");
                return false;
            }

            string code = FileHelper.readEntireFileContent(filename);
            this.MSScriptControl.AddCode(code);
            return true;
        }

        // ========================================= 添加方法
        public string getCookieString(string domain)
        {
            string cookieString = "";
            // GetCookies also returns cookies set for parent domains such as ".qq.com" when they
            // match this host.
            foreach (Cookie cook in cc.GetCookies(new Uri("http://" + domain)))
            {
                // The value is decoded for the header only; the container keeps it as it is.
                // The result is "name=value; " pairs with a trailing "; ", or an empty string when
                // no cookie matches.
                cookieString += string.Format("{0}={1}; ", cook.Name, System.Web.HttpUtility.UrlDecode(cook.Value));
            }
            return cookieString;
        }

        public string getCookieValue(string domain, string name)
        {
            string value = "";
            foreach (Cookie cook in cc.GetCookies(new Uri("http://" + domain)))
            {
                if (cook.Name == name)
                {
                    value = System.Web.HttpUtility.UrlDecode(cook.Value);
                    break;
                }
            }
            return value;
        }

        /// <summary>
        /// This replaces | : * / \ ? with "_", removes line breaks and tabs, and drops every
        /// occurrence of "return", even inside words: "preturned" becomes "ped".
        /// </summary>
        public static string CheckName(string name)
        {
            name = name.Replace("|", "_"); // 当文件名中有 | 时，windows无法识别  
            name = name.Replace(":", "_"); // 当文件名中有 : . 时，windows无法识别  
            name = name.Replace("*", "_"); // 当文件名中有 *时，windows无法识别  
            name = name.Replace("/", "_"); // 当文件名中有 / . 时，windows无法识别  
            name = name.Replace("\\", "_");
            name = name.Replace("?", "_");

            // "\r\n" is removed before "\n" so that no lone "\r" is left behind from a pair.
            name = name.Replace("\r\n", "");
            name = name.Replace("\n", "");
            name = name.Replace("\t", "");
            name = name.Replace("return", "");
            return name;
        }
        
        #endregion

        /////////////////////////////////////////////////////////////
        
        // 执行任务
        public bool execute(GatherTask task)
        {
            try
            {
                // The manager's shared cookie container replaces any container set by Login on
                // this instance.
                cc = GatherManager.Instance.cc;

                // Counts and album lists are reset per run, because appendAlbums reads task.Albums
                // when writing the reports.
                task.NewPhotoCount = 0;

                foreach (QQSpaceExAlbum album in task.Albums)
                {
                    album.Photos.Clear();
                }
                task.Albums.Clear();

                //---------------
                if (!getDownloadInfo(task))
                {
                    return false;
                }

                //---------------
                List<QQSpaceExAlbum> albums = getAlbumList(task); //获取专辑列表
                task.PhotoCount = 0;

                //--------------
                foreach (QQSpaceExAlbum album in albums)
                {
                    //---------------
                    if (!GatherManager.Instance.EnableRunTask)
                    {
                        break;
                    }

                    //---------------
                    if (!getPhotoList(task, album))
                    {
                        // After a false result, downloads and reports still run for the albums
                        // gathered so far.
                        GatherManager.Instance.MonitorCache.Enqueue(task.TargetQQ, task, "启用风险规避，不再加载相片列表");
                        break;
                    }

                    task.PhotoCount += album.Photos.Count;
                }

                //------------------
                downloadPhotos(task, albums);

                //---------
                saveResult(task, albums);
            }
            catch (Exception ex)
            {
                task.remark = "运行异常中断";
                GatherManager.Instance.MonitorCache.Enqueue(task.TargetQQ, task, "启用风险规避，不再加载相片列表");
                Log.OutputException(ex);
            }

            return true;
        }

        // 登录
        public bool Login(string loginedQQ)
        {
            string url = string.Format("http://qzone.qq.com/?qq={0}", loginedQQ);
            WebLoginForm loginForm = new WebLoginForm(url);
            loginForm.domain = "qq.com";
            loginForm.cookie_domains.Add(".qzone.qq.com");
            loginForm.cookie_domains.Add(".qq.com");
            loginForm.cookie_domains.Add(".qzoneapp.qq.com");

            if (loginForm.ShowDialog() == DialogResult.OK)
            {
                cc = loginForm.cc;
                
                webRequest.IsUserProxy = false;
                // An empty Accept-Encoding is sent, and the Cookie header is built from the
                // container by hand rather than by the request object.
                webRequest.SetHeaderValue("Accept-Encoding", "");
                webRequest.IsManualPostCookie = true;
                webRequest.SetHeaderValue("Cookie", getCookieString("qq.com"));

                foreach (Cookie ct in cc.GetCookies(new Uri("http://qq.com")))
                {
                    if (ct.Name == "pt2gguin")
                    {
                        // This collects the leading run of '0' and 'o' characters, then removes
                        // that text from the value, so "o0012345" becomes "12345".
                        string leadingZeros = "";
                        foreach (char ch in ct.Value)
                        {
                            if (ch == '0' || ch == 'o')
                            {
                                leadingZeros += ch;
                                continue;
                            }

                            break;
                        }

                        loginedQQ = ct.Value.Replace(leadingZeros, "");
                        break;
                    }
                }

                return true;
            }

            return false;
        }

        // 获取下载配置信息
        private bool getDownloadInfo(GatherTask task)
        {
            task.status = GatherStatus.Spider;
            task.remark = "获取下载配置信息。";
            GatherManager.Instance.MonitorCache.Enqueue(task.TargetQQ, task, "获取相册列表，如老万们返回是联通的情况请反复刷新任务。");

            string url = string.Format("http://b59502339ede2e2f072b96af37ac8105.qzone.qq.com/cgi-bin/cardshow2/dispatcher?up=1&g_tk=&uin={0}", task.TargetQQ);
            Log.OutputInfo("getDownloadInfo.url." + url);

            string result = WebRequestHelper.getStringDataFromUrl(url, "", null, true);
            Log.OutputInfo("result."+result);

            // An empty response leaves the domains as they were, and the method still returns
            // true. A missing node throws NullReferenceException, which is caught in execute.
            if (!string.IsNullOrEmpty(result))
            {
                XmlDocument doc = new XmlDocument();
                // A null resolver stops the parser from fetching external DTDs or entities named
                // in the response.
                doc.XmlResolver = null;

                Log.OutputInfo("result.");
                doc.LoadXml(result);

                // dispatch_serv names the import_sec entry that holds each card's URL. All three
                // domains are taken from that same entry name.
                XmlNode dispatchNode = doc.SelectSingleNode("instance/template/@dispatch_serv");

                XmlNode albumNode = doc.SelectSingleNode(string.Format("instance/cardset/card[@id=\"qzone_photo_panalbum\"]/data/imports/import_sec[@name=\"{0}\"]/@url", dispatchNode.InnerText));
                task.AlbumDomain = albumNode.InnerText;

                XmlNode photoListNode = doc.SelectSingleNode(string.Format("instance/cardset/card[@id=\"qzone_photo_panphotolist\"]/data/imports/import_sec[@name=\"{0}\"]/@url", dispatchNode.InnerText));
                task.PhotoListDomain = photoListNode.InnerText;

                XmlNode photoNode = doc.SelectSingleNode(string.Format("instance/cardset/card[@id=\"qzone_photo_panphotodata\"]/data/imports/import_sec[@name=\"{0}\"]/@url", dispatchNode.InnerText));
                task.PhotoDomain = photoNode.InnerText;

                // IDC机房编号
                XmlNode idcNode = doc.SelectSingleNode("instance/cardset/idcno");
                task.IdcNo = idcNode.InnerText;
            }

            return true;
        }

        // 获取专辑列表
        private List<QQSpaceExAlbum> getAlbumList(GatherTask task)
        {
            task.status = GatherStatus.Spider;
            List<QQSpaceExAlbum> list = new List<QQSpaceExAlbum>();
            LastMessage = "正在获取相册列表..."; 

            string skey = "";
            foreach (Cookie ct in cc.GetCookies(new Uri("http://qzone.qq.com")))
            {
                if (ct.Name == "skey")
                {
                    skey = System.Web.HttpUtility.UrlDecode(ct.Value);
                    break;
                }
            }

            object[] args = new object[] { skey };
            // g_tk is computed by the loaded script from the skey cookie. Without that cookie,
            // skey stays empty.
            var g_tk = this.MSScriptControl.Run("getACSRFToken", ref args);

            // {3} (g_tk) is used twice, and {0} is the album domain taken from getDownloadInfo.
            string url = string.Format("{0}/cgi-bin/fcg_list_album_v3?g_tk={3}&callback=shine0_Callback&t={3}&hostUin={1}&uin={2}&appid=4&inCharset=utf-8&outCharset=utf-8&source=qzone5&plat=qzone&format=jsonp&notice=0&filter=1&handset=4&pageNumModeSort=40&pageNumModeClass=15&needUserInfo=1&idcNum=4&callbackFun=shine0", task.AlbumDomain, task.TargetQQ, task.LoginedQQ, g_tk);

            webRequest.IsUserProxy = false;
            webRequest.SetHeaderValue("Accept-Encoding", "");
            webRequest.IsManualPostCookie = true;
            webRequest.SetHeaderValue("Cookie", getCookieString("qq.com"));
            string url_refer = string.Format("http://user.qzone.qq.com/{0}/main", task.TargetQQ);
            webRequest.Refer = url_refer;

            string result = webRequest.getStringData(url, null, Encoding.GetEncoding("UTF-8"));
            if (string.IsNullOrEmpty(result))
            {
                return list;
            }

            // The album list comes back as JSONP. The marker here must match the callback
            // parameter in the URL above.
            string albumListText = StringHelper.getBlockContent(result, "shine0_Callback(", ");");
            JObject albumListJson = JObject.Parse(albumListText);
            if (albumListJson == null)
            {
                return list;
            }

            JObject data = albumListJson["data"] as JObject;
            if (data == null)
            {
                return list;
            }

            JObject user = data["user"] as JObject;
            if (user == null)
            {
                return list;
            }

            JArray albumArray = data["albumList"] as JArray;
            if (albumArray == null)
            {
                return list;
            }

            // 从设置项获取时间段
            var startTime = GatherManager.Instance.LaunchTime;
            var endTime = GatherManager.Instance.LaunchTime;
            
            startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0);
            endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59);

            string sDateSearch = AppGlobal.config.getValue("DateSearch");
            if (string.IsNullOrEmpty(sDateSearch))
            {
                sDateSearch = "全部";
            }

            // Every range starts from the launch day, 00:00:00 to 23:59:59. Any value not listed
            // here keeps that single-day window. The default 全部 and 较早 remove both bounds.
            switch (sDateSearch)
            {
                case "本周":
                    // DayOfWeek numbers Sunday as 0, so it is mapped to 7 to make Monday the first
                    // day. For example, a Wednesday launch (3) moves the start back 2 days to
                    // Monday.
                    int dayOfWeek = Convert.ToInt32(startTime.DayOfWeek.ToString("d"));
                    if (dayOfWeek == 0) dayOfWeek = 7;
                    startTime = startTime.AddDays(1 - dayOfWeek);
                    endTime = endTime.AddDays(1 - dayOfWeek).AddDays(6);
                    break;

                case "本月":
                    startTime = startTime.AddDays(1 - startTime.Day);
                    endTime = endTime.AddDays(1 - endTime.Day).AddMonths(1).AddDays(-1);
                    break;

                case "本季度":
                    // This moves back to the first month of the quarter, then to day 1. For
                    // example, a launch on 8/20 gives (8-1)%3 = 1, so 7/20 and then 7/1.
                    startTime = startTime.AddMonths(0 - (startTime.Month - 1) % 3);
                    startTime = startTime.AddDays(1 - startTime.Day);
                    
                    var quarterMonth = endTime.AddMonths(0 - (endTime.Month - 1) % 3);
                    endTime = quarterMonth.AddDays(1 - quarterMonth.Day).AddMonths(3).AddDays(-1);
                    break;

                case "本年":
                    startTime = new DateTime(startTime.Year, 1, 1, 0, 0, 0);
                    endTime = new DateTime(endTime.Year, 12, 31, 23, 59, 59);
                    break;

                case "最近一年":
                    // Only the start moves back. The end stays at 23:59:59 of the launch day.
                    startTime = startTime.AddYears(-1);
                    break;

                case "最近两年":
                    startTime = startTime.AddYears(-2);
                    break;

                case "全部":
                case "较早":
                    startTime = DateTime.MinValue;
                    endTime = DateTime.MaxValue;
                    break;

                default:
                    break;
            }

            int index = 1;

            // 进行上层应用层过滤
            for (int i = 0; i < albumArray.Count; i++)
            {
                if (!GatherManager.Instance.EnableRunTask)
                {
                    break;
                }

                JObject albumJson = albumArray[i] as JObject;
                if (albumJson == null)
                {
                    break;
                }

                JValue privValue = albumJson["priv"] as JValue;
                if (privValue == null)
                {
                    break;
                }

                // The cast assumes a JSON integer, which Json.NET holds as long. A float or string
                // value throws InvalidCastException here.
                long priv = (long)privValue.Value;

                JValue idValue = albumJson["id"] as JValue;
                if (idValue == null)
                {
                    break;
                }

                // An id that is not a JSON string yields null, and the album is skipped.
                string album_id = idValue.Value as string;

                if (!string.IsNullOrEmpty(album_id))
                {
                    var album_shorturl = string.Format("http://user.qzone.qq.com/{0}/photo/{1}", task.TargetQQ, album_id, task.PhotoDomain);

                    string albumname = "";
                    JValue nameValue = albumJson["name"] as JValue;
                    if (nameValue != null)
                    {
                        albumname = nameValue.Value as string;
                    }

                    string iconurl = "";
                    JValue preValue = albumJson["pre"] as JValue;
                    if (preValue != null)
                    {
                        iconurl = preValue.Value as string;
                    }

                    JValue createtimeValue = albumJson["createtime"] as JValue;
                    if (createtimeValue != null)
                    {
                        long createtime = (long)createtimeValue.Value;
                    }

                    JValue allowAccessValue = albumJson["allowAccess"] as JValue;
                    // Albums lacking allowAccess or total are skipped without a message.
                    if (allowAccessValue != null)
                    {
                        long allowAccess = (long)allowAccessValue.Value;

                        JValue totalValue = albumJson["total"] as JValue;
                        if (totalValue != null)
                        {
                            long total = (long)totalValue.Value;
                            string desc = "";
                            JValue descValue = albumJson["desc"] as JValue;
                            if (descValue != null)
                            {
                                desc = descValue.Value as string;
                            }

                            JValue timeValue = albumJson["modifytime"] as JValue;
                            DateTime? lastuploadtime = null;
                            if (timeValue != null)
                            {
                                long modifytime = (long)timeValue.Value;
                                // A modifytime of 0 falls back to lastuploadtime, so the date
                                // filter and [更新时间] use whichever is set.
                                if (modifytime == 0)
                                {
                                    timeValue = albumJson["lastuploadtime"] as JValue;
                                    if (timeValue != null)
                                    {
                                        modifytime = (long)timeValue.Value;
                                    }
                                }

                                lastuploadtime = toDateTime(modifytime);
                            }

                            // 根据专辑时间再次过滤
                            if (!(lastuploadtime < startTime) && !(lastuploadtime > endTime))
                            {
                                QQSpaceExAlbum album = new QQSpaceExAlbum();
                                album.Id = album_id;
                                // index counts only accepted albums and starts at 1. It is the
                                // value used for [序号].
                                album.index = index;
                                album.Description = desc;

                                album.Url = album_shorturl;
                                album.PreviewUrl = iconurl;
                                album.PhotoCount = (int) total;
                                album.HasRight = (allowAccess == 1);
                                album.UpdateTime = lastuploadtime;

                                // 专辑名字处理
                                string rule = AppGlobal.config.getValue("专辑命名规则");
                                if (string.IsNullOrEmpty(rule))
                                {
                                    rule = "[专辑名]";
                                }

                                // [专辑名] is substituted first, so placeholder text inside an album
                                // name is replaced by the later steps too. For example, rule
                                // "[序号]-[专辑名]" with album "Trip" at index 3 gives "3-Trip".
                                string folderName = albumname;
                                folderName = rule.Replace("[专辑名]", folderName);
                                folderName = folderName.Replace("[专辑描述]", CheckName(desc));
                                folderName = folderName.Replace("[序号]", string.Format("{0}", index));
                                folderName = folderName.Replace("[更新时间]", lastuploadtime.HasValue ? lastuploadtime.Value.ToString("yyyy-MM-dd") : "");
                                folderName = folderName.Replace("[专辑编号]", string.Format("{0}", album_id));

                                string shortId = "";
                                // An id longer than 4 characters is cut to its last four, for
                                // example "abc123456" becomes "3456". Shorter ids are used whole.
                                if (!string.IsNullOrEmpty(album_id) && album_id.Length > 4)
                                {
                                    shortId = album_id.Substring(album_id.Length - 4);
                                }
                                else
                                {
                                    shortId = album_id;
                                }
                                folderName = folderName.Replace("[编号后四位]", shortId);
                                folderName = folderName.Replace("[空]", "");
                                album.Name = CheckAlbumName(folderName);

                                // Any priv value not listed leaves AuthMode at its default.
                                switch (priv)
                                {
                                    case 1:
                                        album.AuthMode = AuthMode.Public;
                                        break;
                                    case 3:
                                    case 4:
                                        album.AuthMode = AuthMode.Friend;
                                        break;
                                    case 5:
                                        album.AuthMode = AuthMode.QA;
                                        break;
                                    default:
                                        break;
                                }

                                list.Add(album);
                                index++;
                                task.remark = string.Format("获取专辑列表。{0}", list.Count);
                                GatherManager.Instance.MonitorCache.Enqueue(task.TargetQQ, task, "启用风险规避，获取专辑列表中");
                            }
                        }
                    }
                }
            }

            task.AlbumCount = list.Count;
            task.Albums.AddRange(list);
            return list;
        }

        // 获取图片列表
        private bool getPhotoList(GatherTask task, QQSpaceExAlbum album)
        {
            task.status = GatherStatus.Spider;

            task.remark = string.Format("获取图片列表。专题：{0}（{1}/{2}）", album.Name, album.index.ToString(), task.AlbumCount.ToString());
            GatherManager.Instance.MonitorCache.Enqueue(task.TargetQQ, task, "正在加载相片列表，任务时间较长，请耐心等待，任务暂时远程操作无效。");

            //***************************************
            if (!album.HasRight)
            {
                task.remark = "无权限访问当前专辑哦。";
                return true;
            }

            if (album.PhotoCount == 0)
            {
                task.remark = "专辑是空的没有相片。";
                return true;
            }
            Log.OutputInfo(string.Format("获取专辑[{0}]的图片列表。", album.Name));

            // Integer division gives the number of full 500-photo pages. The loop runs fullPages+1
            // times: 1200 photos means 3 requests at offsets 0, 500 and 1000, and 1000 photos also
            // means 3, the last at offset 1000.
            long fullPages = album.PhotoCount / 500;
            string skey = "";

            foreach (Cookie ct in cc.GetCookies(new Uri("http://qzone.qq.com")))
            {
                if (ct.Name == "skey")
                {
                    skey = HttpUtility.UrlDecode(ct.Value);
                    break;
                }
            }

            object[] args = new object[] { skey };
            // The hash of skey is passed positionally into the URL templates below, as g_tk. An
            // empty skey is still hashed.
            object g_tk = this.MSScriptControl.Run("getHash33", ref args);

            string pt2gguin = getCookieValue("ptlogin2.qq.com", "pt2gguin");
            if (string.IsNullOrEmpty(pt2gguin))
            {
                args = new object[] { };
                this.MSScriptControl.Run("loadfile", ref args).ToString();
                string cookie_val = Convert.ToString(this.MSScriptControl.Run("ptui_getuin", ref args));
                cc.Add(new Uri("http://ptlogin2.qq.com"), new Cookie("pt2gguin", cookie_val));
            }

            string url = "{0}/cgi-bin/floruit?uin={5}&fuin={3}&appid=4&session={1}&inCharset=utf-8&outCharset=utf-8&source=qzone&plat=qzone&format=jsonp&sortOrder=1&idcNum=4&start=0&num=10&mode=0&sortOrder=1&pageStart=0&pageNum=15&callbackFun=viewer&_=1404498624896";

            url = string.Format(url, task.PhotoListDomain, task.IdcNo, task.TargetQQ, album.Id, g_tk, task.LoginedQQ);
            webRequest.getStringData(url, cc, Encoding.GetEncoding("UTF-8"));

            // 从配置文件加载参数
            string sStep = AppGlobal.config.getValue("DelayAlbumCount");

            if (string.IsNullOrEmpty(sStep))
            {
                sStep = "5";
            }
            // Int32.Parse throws on a non-numeric setting, and that exception is caught in
            // execute. istep must be non-zero, because it is used as a modulus.
            int istep = Int32.Parse(sStep);
            
            string sSleepTime = AppGlobal.config.getValue("DelayTime");
            if (string.IsNullOrEmpty(sSleepTime))
            {
                sSleepTime = "3";
            }
            int iSleepTime = Int32.Parse(sSleepTime);

            // start is the 1-based photo number across all pages of this album. It feeds the
            // fallback file name and createPhoto, and it does not advance for pages that fail.
            int start = 1;
            int photo_index = 0;

            for (long i = 0; i <= fullPages; i += 1)
            {
                if (!GatherManager.Instance.EnableRunTask)
                {
                    break;
                }

                // Stop is polled once a second while paused. After it breaks out, the current page
                // still runs, and the stop check at the top of the loop ends the next one.
                while (GatherManager.Instance.IsPause)
                {
                    if (!GatherManager.Instance.EnableRunTask)
                    {
                        break;
                    }

                    Thread.Sleep(1000);
                    task.remark = "任务已暂停。";
                    GatherManager.Instance.MonitorCache.Enqueue(task.TargetQQ, task, "任务已暂停，等待继续。");
                }

                string pageUrl = "{0}/cgi-bin/floruit?g_tk={4}&topicId={2}&hostUin={1}&inCharset=utf-8&outCharset=utf-8&source=qzone&plat=qzone&format=jsonp&sortOrder=1&idcNum=4&start={6}&num=500&mode=0&sortOrder=1&pageStart=0&pageNum=15&callbackFun=viewer&_=1404498624896";
                pageUrl = string.Format(pageUrl, task.PhotoDomain, task.TargetQQ, album.Id, task.LoginedQQ, g_tk, task.IdcNo, photo_index);

                // The offset advances before the request is made, so a page skipped by continue
                // below still moves the next request on by 500.
                photo_index += 500;
                // Throttling counts only when LoginedQQ is set. request_count lives on the task,
                // so it keeps counting across albums. With istep 5, the sleep comes before the
                // 5th, 10th and later requests.
                if (!string.IsNullOrEmpty(task.LoginedQQ))
                {
                    task.request_count += 1;
                    if (task.request_count % istep == 0)
                    {
                        task.remark = "防风控暂时休眠";
                        GatherManager.Instance.MonitorCache.Enqueue(task.TargetQQ, task, "启用风险规避，暂时休眠");
                        Thread.Sleep(1000 * iSleepTime);
                    }
                }
                Log.OutputInfo(string.Format("LoginedQQ:[{0}]", task.LoginedQQ));
                Log.OutputInfo(string.Format("albumurl:[{0}]", pageUrl));

                string refer = string.Format("http://user.qzone.qq.com/{0}", task.TargetQQ);
                webRequest.Refer = refer;
                webRequest.IsManualPostCookie = true;
                webRequest.SetHeaderValue("Cookie", getCookieString("qzone.qq.com"));

                string pageResult = "";
                // Up to three attempts are made back to back, with no delay between them.
                for (int j = 1; j <= 3; j++)
                {
                    pageResult = webRequest.getStringData(pageUrl, cc, Encoding.GetEncoding("UTF-8"));
                    if (!string.IsNullOrEmpty(pageResult)) break;
                }
                if (string.IsNullOrEmpty(pageResult))
                {
                    Log.OutputInfo(string.Format("专辑[{0}]-[{1}]没有抓取成功 url:{2}", album.Name, i, pageUrl));
                    continue;
                }
                else if (!pageResult.Contains("viewer("))
                {
                    Log.OutputInfo(string.Format("专辑[{0}]获取相片列表异常返回result2:{1}", album.Name, pageResult));
                    continue;
                }

                // Returning false here makes execute stop loading lists for the remaining albums.
                // Photos already collected are still downloaded and reported.
                if (pageResult.Contains("相册不存在或已被删除"))
                {
                    task.remark = "任务异常中一个断";
                    GatherManager.Instance.MonitorCache.Enqueue(task.TargetQQ, task, "启用风险规避，不再加载相片列表");
                    Log.OutputInfo(string.Format("专辑[{0}]-[{1}]相册不存在或已被删除 request_count:{2}", album.Name, i, task.request_count));
                    ErrorMessage = "相册不存在或已被删除";
                    return false;
                }
                string pageText = StringHelper.getBlockContent(pageResult, "viewer(", ");");
                JObject pageData = JObject.Parse(pageText);
                if (pageData == null)
                {
                    Log.OutputInfo(string.Format("专辑[{0}]相片列表解析失败", album.Name));
                }
                else
                {
                    JObject photoData = pageData["data"] as JObject;
                    if (photoData != null)
                    {
                        // The photo array is read from photoList, or from items when photoList is
                        // absent. If neither exists, the page is skipped.
                        JArray photoArray = photoData["photoList"] as JArray;
                        if (photoArray == null)
                        {
                            Log.OutputInfo(string.Format("获取相片列表异常返回str2:{0}", pageText));
                            photoArray = photoData["items"] as JArray;
                            if (photoArray == null)
                            {
                                Log.OutputInfo(string.Format("获取相片列表异常返回str3:{0}", pageText));
                                continue;
                            }
                        }

                        for (int j = 0; j < photoArray.Count; j++)
                        {
                            JObject photoJson = photoArray[j] as JObject;
                            if (photoJson == null)
                            {
                                // A non-object entry ends the rest of this page, not just this
                                // item.
                                break;
                            }

                            string fileUrl = "";
                            // Only when 自动延时 is "0" does each photo get the fixed delay and the
                            // video lookup. Any other value, including unset, goes straight to
                            // origin_url or url.
                            string autoDelay = AppGlobal.config.getValue("自动延时");
                            if (autoDelay == "0")
                            {
                                string delaySeconds = AppGlobal.config.getValue("延时秒数");
                                if (string.IsNullOrEmpty(delaySeconds))
                                {
                                    delaySeconds = "5";
                                }
                                // 延时秒数 may be fractional, for example "1.5" becomes 1500 ms.
                                // double.Parse uses the current culture's decimal separator.
                                Thread.Sleep((int)(1000 * double.Parse(delaySeconds)));

                                JValue isVideoValue = photoJson["is_video"] as JValue;
                                if (isVideoValue != null && (long)isVideoValue.Value == 1)
                                {
                                    JValue videoInfoValue = photoJson["video_info"] as JValue;
                                    string videoId = videoInfoValue.Value.ToString();
                                    JValue urlValue = photoJson["url"] as JValue;

                                    string uin = RegexHelper.MatchOnce(urlValue.Value.ToString(), "uin=(\\d+)");
                                    webRequest.IsManualPostCookie = true;
                                    webRequest.CookieContainer2CookieString("Cookie", cc);

                                    string videoUrl = string.Format("{0}/cgi-bin/floruit?mode=3&t=20902&video_id={3}&lloc={2}&uin={4}&g_tk={1}&inCharset=utf-8&outCharset=utf-8&source=qzone&plat=qzone&format=jsonp&sortOrder=1&idcNum=4&start=0&num=20", new object[] { task.PhotoDomain, g_tk, uin, videoId, task.LoginedQQ, task.TargetQQ });
                                    string videoResult = webRequest.getStringData(videoUrl, cc, "UTF-8", 2);

                                    // This retries up to five more times while the response is 200
                                    // characters or shorter.
                                    for (int k = 0; k < 5; k++)
                                    {
                                        if (videoResult.Length > 200)
                                        {
                                            break;
                                        }

                                        videoResult = webRequest.getStringData(videoUrl, cc, "UTF-8", 2);
                                        if (videoResult.Contains("相册不存在或已被删除"))
                                        {
                                            task.remark = "任务异常中一个断";
                                            GatherManager.Instance.MonitorCache.Enqueue(task.TargetQQ, task, "启用风险规避，不再加载相片列表");
                                            Log.OutputInfo(string.Format("专辑[{0}]-[{1}]相册不存在或已被删除 request_count:{2}", album.Name, i, task.request_count));
                                            ErrorMessage = "相册不存在或已被删除";
                                            break;
                                        }
                                    }

                                    videoResult = StringHelper.getBlockContent(videoResult, "viewer(", ");");
                                    JObject videoJson = JObject.Parse(videoResult);
                                    if (videoJson != null)
                                    {
                                        JObject videoData = videoJson["data"] as JObject;
                                        if (videoData != null)
                                        {
                                            JArray videoItems = videoData["items"] as JArray;
                                            if (videoItems != null)
                                            {
                                                for (int k = 0; k < videoItems.Count; k++)
                                                {
                                                    JObject videoItem = videoItems[k] as JObject;
                                                    JValue videoIdValue = videoItem["video_id"] as JValue;
                                                    if (videoIdValue != null && (videoIdValue.Value.ToString() == videoId))
                                                    {
                                                        JValue downloadUrlValue = videoItem["download_url"] as JValue;
                                                        fileUrl = downloadUrlValue.Value.ToString();
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }


                            // The file source is chosen in order: the video download_url, then
                            // origin_url, then url. A photo with none of them is skipped.
                            if (string.IsNullOrEmpty(fileUrl))
                            {
                                JValue originUrlValue = photoJson["origin_url"] as JValue;
                                if (originUrlValue != null)
                                {
                                    fileUrl = originUrlValue.Value.ToString();
                                }
                            }

                            if (string.IsNullOrEmpty(fileUrl))
                            {
                                JValue urlValue = photoJson["url"] as JValue;
                                if (urlValue != null)
                                {
                                    fileUrl = urlValue.Value.ToString();
                                }
                            }
                            else
                            {
                                JValue isVideoValue = photoJson["is_video"] as JValue;
                                if (isVideoValue != null)
                                {
                                    isVideoValue.Value.ToString();
                                }
                            }

                            if (!string.IsNullOrEmpty(fileUrl))
                            {
                                JValue surlValue = photoJson["surl"] as JValue;
                                if (surlValue == null)
                                {
                                    // A missing surl also ends the rest of the page.
                                    break;
                                }

                                string surl = surlValue.Value as string;
                                string desc = "";
                                JValue descValue = photoJson["desc"] as JValue;
                                if (descValue != null)
                                {
                                    desc = descValue.Value as string;
                                }

                                string name = "";
                                JValue nameValue = photoJson["name"] as JValue;
                                if (nameValue != null)
                                {
                                    name = nameValue.Value as string;
                                }

                                string uploadtime = "";
                                JValue uploadtimeValue = photoJson["uploadtime"] as JValue;
                                if (uploadtimeValue != null)
                                {
                                    uploadtime = uploadtimeValue.Value as string;
                                }

                                if (string.IsNullOrEmpty(name))
                                {
                                    // A photo with no name is named by its running number, for
                                    // example "17".
                                    name = start.ToString();
                                }
                                else
                                {
                                    name = name.Replace("\t", "");
                                }

                                album.Photos.Add(QQSpaceExPhoto.createPhoto(task, album, start, surl, fileUrl, name, desc, uploadtime));
                                start++;
                            }
                        }


                    }

                }

            }

            return true;

        }
        // 下载图片
        private bool downloadPhotos(GatherTask task, List<QQSpaceExAlbum> albums)
        {
            task.status = GatherStatus.Download;
            task.switchtime = DateTime.Now;
            task.remark = "开始下载照片。";
            GatherManager.Instance.MonitorCache.Enqueue(task.TargetQQ, task, "开始下载当前任务的财富。..");

            int existCount = 0;
            int successCount = 0;
            int failedCount = 0;
            // The license is read once, so a change during the run does not affect this task.
            bool hasLicense = Global.Instance.HasLicense;
            int downloadCount = 0;
            bool overLimit = false;

            foreach (QQSpaceExAlbum album in albums)
            {
                if (overLimit)
                {
                    break;
                }

                foreach (QQSpaceExPhoto photo in album.Photos)
                {
                    // This exits only the photo loop. The album loop keeps iterating, but each
                    // inner loop breaks at once.
                    if (!GatherManager.Instance.EnableRunTask)
                    {
                        break;
                    }

                    while (GatherManager.Instance.IsPause)
                    {
                        if (!GatherManager.Instance.EnableRunTask)
                        {
                            break;
                        }

                        Thread.Sleep(1000);
                        task.remark = "任务已暂停。";
                        GatherManager.Instance.MonitorCache.Enqueue(task.TargetQQ, task, "任务已暂停，等待继续。");
                    }

                    // The trial limit counts every photo reached, including files that already
                    // exist, and it stops all remaining albums. With TrialCount 50, the 51st photo
                    // ends the loop.
                    if (downloadCount >= Global.Instance.TrialCount && !hasLicense)
                    {
                        overLimit = true;
                        break;
                    }
                    downloadCount++;

                    // A file already on disk counts as a success but not as new, so reruns skip it
                    // and NewPhotoCount counts only real downloads.
                    if (File.Exists(photo.Filepath))
                    {
                        photo.Status = DownloadStatus.Success;
                        existCount++;
                    }
                    else
                    {
                        string folder = PathHelper.getFolder(photo.Filepath);
                        PathHelper.createFolder(folder);
                        if (webRequest.Download2File(photo.Url, photo.Filepath, 2))
                        {
                            photo.Status = DownloadStatus.Success;
                            photo.IsNewDownload = true;
                            task.NewPhotoCount += 1;
                            successCount++;
                        }
                        else
                        {
                            photo.Status = DownloadStatus.Failed;
                            failedCount++;
                        }

                        // Only fresh downloads are copied, and an existing copy at NewFilepath is
                        // overwritten.
                        string copyNew = AppGlobal.config.getValue("复制新增相片");
                        if (copyNew == "1" && photo.IsNewDownload)
                        {
                            string newFolder = PathHelper.getFolder(photo.NewFilepath);
                            PathHelper.createFolder(newFolder);
                            File.Copy(photo.Filepath, photo.NewFilepath, true);
                        }
                    }

                    task.remark = string.Format("下载照片中：已存在{0}个，新下载{1}个，失败{2}个。", existCount, successCount, failedCount);
                    GatherManager.Instance.MonitorCache.Enqueue(task.TargetQQ, task, "正在下载当前任务的相片。");
                }
            }

            return true;
        }

        // 保存结果
        private bool saveResult(GatherTask task, List<QQSpaceExAlbum> albums)
        {
            string subdir = AppGlobal.config.getValue("登记保存文件夹");
            if (string.IsNullOrEmpty(subdir))
            {
                subdir = "放私账";
            }

            // 得到某个具体的时间
            string time = GatherManager.Instance.LaunchTime.ToString("yyyy-MM-dd-HH");

            //------------------
            var stage1namestart = string.Format("{0}/{1}stage1-{2}", subdir, task.TargetQQ, time);
            // The stage1 report lists every photo, as <subdir>/<QQ>stage1-<yyyy-MM-dd-HH>.xls. The
            // path is relative, so it resolves against the current directory.
            string filepath = stage1namestart + ".xls";

            bool stage1Saved = save2file(task, filepath, false); 

            //------------------
            var stage2name = string.Format("{0}/{1}/{2}", subdir, time, task.TargetQQ);
            var stage2path = string.Format("{0}/{1}stage2-{2}.xls", stage2name, task.TargetQQ, time);

            
            bool stage2Saved = save2file(task, stage2path, true);
            if (stage1Saved && stage2Saved)
            {
                //------------------
                task.status = GatherStatus.Over;
                // When nothing new was downloaded, the remark reports zero, formatted from the
                // same counter.
                if (task.NewPhotoCount == 0)
                {
                    task.remark = string.Format(@"访问成功，抓取相片{0}个。", task.NewPhotoCount);
                }
                else
                {
                    task.remark = string.Format(@"备份成功，新增相片{0}个。", task.NewPhotoCount);
                }

                if (!Global.Instance.HasLicense)
                {
                    task.remark += string.Format(@"免费试用{0}个。", Global.Instance.TrialCount);
                }
            }
            else
            {
                //------------------
                task.status = GatherStatus.Over;
                task.remark = @"保存文件失败。";
            }

            //------------------
            if (!GatherManager.Instance.EnableRunTask)
            {
                task.status = GatherStatus.Abort;
                task.remark = "中断运行。";
            }

            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                task.remark = task.remark + ". " + ErrorMessage;
            }

            task.overtime = DateTime.Now;
            GatherManager.Instance.MonitorCache.Enqueue(task.TargetQQ, task, "下载任务已经完成。");
            return true;
        }

        public bool save2file(GatherTask task, string filepath, bool isNew)
        {
            DataTable dt = createDataTable();
            appendAlbums(dt, task, isNew);

            // An empty table writes no file and still counts as success, so stage2 is skipped when
            // nothing new was downloaded.
            if (dt.Rows.Count == 0) return true;

            return ExcelIOHelper.Instance.Save07File(filepath, dt);
        }

        // 创建DataTable
        public DataTable createDataTable()
        {
            // The column order must match the value order in appendAlbums. ColumnWidth is a width
            // hint stored on each column.
            DataTable dt = new DataTable("sheet1");

            dt.Columns.Add("相册编号").ExtendedProperties.Add("ColumnWidth", 5);
            dt.Columns.Add("QQ号码").ExtendedProperties.Add("ColumnWidth", 10);
            dt.Columns.Add("专辑目录").ExtendedProperties.Add("ColumnWidth", 20);
            dt.Columns.Add("专辑描述").ExtendedProperties.Add("ColumnWidth", 40);
            
            dt.Columns.Add("图片名字").ExtendedProperties.Add("ColumnWidth", 20);
            dt.Columns.Add("图片描述").ExtendedProperties.Add("ColumnWidth", 40);
            dt.Columns.Add("日期时间").ExtendedProperties.Add("ColumnWidth", 20);
            dt.Columns.Add("文件标题").ExtendedProperties.Add("ColumnWidth", 5);

            return dt;
        }

        // 填充一个新专辑
        public void appendAlbums(DataTable dt, GatherTask task, bool isNew)
        {
            // Rows are numbered from 1 across all albums. With isNew set, only fresh downloads are
            // listed, and the data is read from task.Albums rather than a passed list.
            int index = 1;
            foreach (QQSpaceExAlbum album in task.Albums)
            {
                foreach (QQSpaceExPhoto photo in album.Photos)
                {
                    if (!isNew || photo.IsNewDownload)
                    {
                        dt.Rows.Add(index.ToString(), task.TargetQQ, album.Name, album.Description, photo.Name, photo.Description, photo.UploadTime, photo.IsNewDownload ? "新增" : "已有");
                        index++;
                    }
                }
            }
        }

        //-------------------------
        public string CheckAlbumName(string name)
        {
            name = name.Replace(":", "_"); // 当文件名中有 : . 时，windows无法识别  
            name = name.Replace(".", "_"); // 当文件名中有 : . 时，windows无法识别  
            name = name.Replace("/", "_"); // 当文件名中有 / . 时，windows无法识别  
            name = name.Replace("\\", "_");
            name = name.Replace("?", "_");
            name = name.Replace("\"", "_");
            name = name.Replace("|", "_");
            name = name.Replace("*", "_");
            name = name.Replace("<", "_");
            name = name.Replace(">", "_");

            name = name.Replace("\r\n", "");
            name = name.Replace("\n", "");
            name = name.Replace("\t", "");
            name = name.Replace("return", "");
            return name;
        }

        //------------------Method
        public DateTime toDateTime(long lTime)
        {
            // lTime is seconds since 1970-01-01, with no time-zone conversion, so 86400 gives
            // 1970-01-02 00:00.
            DateTime time = new DateTime(1970, 1, 1);
            return time.AddSeconds(lTime);
        }
    }
}
