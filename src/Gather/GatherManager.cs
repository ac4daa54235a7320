/*
 * Queues gather tasks and runs them on the worker threads inherited from TaskDownloadObject. Each
 * pass of execute_task pulls from Cache, gives the task the shared cookie container and logged-in
 * account, and runs a new QQSpaceExSite on it. Work only arrives through AppendData, which puts
 * each task into TaskList and both caches, keyed by TargetQQ. Working, finished and failed counts
 * are kept as passes run, and Stop empties the queue and zeroes them. createDataTable and
 * appendAlbums turn a task's collected albums into a table with one row per photo.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Obremex.CommonLib.App;
using RealtimeInfo.Model;
using System.IO;
using System.Net;
using Obremex.CommonLib.Net;
using System.Windows.Forms;
using Obremex.CommonLib.Common;
using Obremex.CommonLib.IO;
using System.Data;
using Obremex.QQAlbumBatchDownload;

namespace Obremex.QQAlbumBatchDownload.Gather
{
    public class GatherManager : TaskDownloadObject
    {
        private static GatherManager _Instance;
        public static GatherManager Instance
        {
            // Built on first read and reused afterwards.
            get { if (_Instance == null) { _Instance = new GatherManager(); } return GatherManager._Instance; }
        }

        public SmartCache<GatherTask> Cache;
        /// <summary>
        /// Gets every task that Cache gets, but this class only dequeues from Cache.
        /// </summary>
        public SmartCache<GatherTask> MonitorCache;

        /// <summary>
        /// Keeps every appended task, and Stop does not clear it, so a task appended twice is
        /// listed twice.
        /// </summary>
        public List<GatherTask> TaskList;

        public GatherManager()
        {
            Cache = new SmartCache<GatherTask>();
            MonitorCache = new SmartCache<GatherTask>();
            TaskList = new List<GatherTask>();
            mWorkingCountLock = new object();

            // This field is declared again here, so it hides the base class container; this one is
            // what tasks and Download use.
            cc = new CookieContainer();

            listPattern = new List<string>();
            lockCache = new object();
        }
        public bool Init()
        {
            return true;
        }

        public string LoginedQQ { get; set; }
        public int PlanCount { get; set; }
        /// <summary>
        /// Counts passes of execute_task that took a non-empty batch and have not yet finished it;
        /// execute_task raises and lowers it under mWorkingCountLock.
        /// </summary>
        public int WorkingCount
        {
            get
            {
                int count = 0;
                lock (mWorkingCountLock)
                {
                    count = mWorkingCount;
                }
                return count;
            }
            set { mWorkingCount = value; }
        }

        protected object mWorkingCountLock;
        protected int mWorkingCount;
        public int FinishedCount { get; set; }
        public int FailedCount { get; set; }

        public CookieContainer cc;

        public void AppendData(GatherTask entity)
        {
            // The status and switch time are reset before queueing, so a task appended again
            // starts over as Prepare.
            entity.status = GatherStatus.Prepare;
            entity.switchtime = DateTime.Now;

            TaskList.Add(entity);
            Cache.Enqueue(entity.TargetQQ, entity, "status");
            MonitorCache.Enqueue(entity.TargetQQ, entity, "status");
        }

        public int Download(string url, string filepath)
        {
            PIWebRequest request = new PIWebRequest();
            // 300000 ms is five minutes; the call's result is not checked and 0 is always
            // returned.
            request.Timeout = 300000;
            request.Download2File(url, filepath, cc, 2);

            return 0;
        }

        protected bool read_regex_pattern()
        {
            string content = Obremex.CommonLib.IO.File.readEntireFileContent(Application.StartupPath + "/datasource/QQSpaceexRegex.txt");
            // Line feeds are stripped and the text is then split on carriage returns, so CRLF
            // lines each give one pattern and blank lines are dropped; for example "a\r\n\r\nb"
            // yields "a" and "b". Patterns add to listPattern on every call.
            content = content.Replace("\n", "");

            string[] patterns = content.Split('\r');
            foreach (string pattern in patterns)
            {
                if (!string.IsNullOrEmpty(pattern))
                {
                    listPattern.Add(pattern);
                }
            }
            return true;
        }
        protected override bool execute_task(object param)
        {
            // Called repeatedly by the base class threads; it returns false once EnableRunTask is
            // off and true otherwise, including when the queue is empty.
            if (EnableRunTask == false)
            {
                return false;
            }

            List<GatherTask> list_task = Cache.Dequeue(1);
            if (list_task.Count == 0)
            {
                return true;
            }

            // Raised only after a non-empty batch is taken, so idle passes are not counted.
            lock (mWorkingCountLock)
            {
                WorkingCount++;
            }

            foreach (GatherTask task in list_task)
            {
                if (EnableRunTask == false)
                {
                    break;
                }
                // A fresh site object is made for each task; if its Init fails, the task counts as
                // neither finished nor failed.
                QQSpaceExSite site = new QQSpaceExSite();
                if (site.Init())
                {
                    task.cc = cc;
                    task.LoginedQQ = LoginedQQ;
                    if (site.execute(task))
                    {
                        FinishedCount++;
                    }
                    else
                    {
                        FailedCount++;
                    }
                }
            }

            // Pairs with the increment above and is still reached after the early break on
            // EnableRunTask.
            lock (mWorkingCountLock)
            {
                WorkingCount--;
            }

            return true;
        }

        private List<string> listPattern;
        private object lockCache;

        public DataTable createDataTable()
        {
            // All columns hold strings, and each carries a ColumnWidth extended property for
            // whoever renders the table.
            DataTable dt = new DataTable("AlbumInfo");
            dt.Columns.Add("No").ExtendedProperties.Add("ColumnWidth", 5);
            dt.Columns.Add("QQ").ExtendedProperties.Add("ColumnWidth", 10);
            dt.Columns.Add("AlbumName").ExtendedProperties.Add("ColumnWidth", 20);
            dt.Columns.Add("AlbumDesc").ExtendedProperties.Add("ColumnWidth", 40);
            dt.Columns.Add("PhotoName").ExtendedProperties.Add("ColumnWidth", 20);
            dt.Columns.Add("PhotoDesc").ExtendedProperties.Add("ColumnWidth", 40);

            return dt;
        }
        private int LastFinishedCount;
        public void appendAlbums(DataTable dt, GatherTask task)
        {
            // Numbering restarts at 1 on each call, and albums without photos add no rows; for
            // example, albums of 3 and 2 photos give rows No 1 to 5.
            int i = 1;
            foreach (QQSpaceExAlbum album in task.Albums)
            {
                foreach (QQSpaceExPhoto photo in album.Photos)
                {
                    dt.Rows.Add(i.ToString(), task.TargetQQ, album.Name, album.Description, photo.Name, photo.Description);
                    i++;
                }
            }
        }

        public void Stop()
        {
            // This method hides the base Stop rather than overriding it, so it runs only through a
            // GatherManager reference. Threads are stopped first, then the queue is emptied and
            // the counters are zeroed; TaskList and MonitorCache are left as they are.
            base.Stop();

            Cache.Clear();
            WorkingCount = 0;
            FailedCount = 0;
            FinishedCount = 0;
        }

        public void LoadFromDataTable(DataTable dt)
        {
        }
    }
}
