using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NPOI.SS.UserModel;
using Obremex.QQAlbumBatchDownload.Gather;
using Xunit;
using AppGlobal = Obremex.CommonLib.App.Global;

namespace QQAlbumBatchDownload.Tests
{
    // The download job through GatherManager, against the Qzone stand-in over a temporary folder
    // with one account of two albums of 3 photos each.
    public class DownloadTests : IDisposable
    {
        const string QQ = "30001";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder tree, and
        /// Dispose deletes it.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "qzone-" + Guid.NewGuid().ToString("N"));
        readonly string saveFolder, reportFolder;
        readonly QzoneServer.Server server;

        public DownloadTests()
        {
            // The program loads its script from its own folder, which under the test host is the
            // host's folder.
            const string script = "GatherSite/QQSpaceEx/qzfl.v1.2.min.js";
            string installed = Path.Combine(System.Windows.Forms.Application.StartupPath, script);
            Directory.CreateDirectory(Path.GetDirectoryName(installed));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, script), installed, true);

            foreach (string album in new[] { "albumA", "albumB" })
            {
                string dir = Directory.CreateDirectory(Path.Combine(root, "site", QQ, album)).FullName;
                for (int i = 1; i <= 3; i++)
                {
                    // Each photo's third byte is its number, so no two files have the same
                    // content.
                    File.WriteAllBytes(Path.Combine(dir, "p" + i + ".jpg"), new byte[] { 0xFF, 0xD8, (byte)i });
                }
            }
            saveFolder = Path.Combine(root, "save");
            reportFolder = Path.Combine(root, "reports");

            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = new QzoneServer.Server(port, Path.Combine(root, "site"));
            server.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);

            // These keys are blanked so that values from an earlier test or a user's settings
            // don't change the job.
            foreach (string key in new[] { "DateSearch", "专辑命名规则", "DelayAlbumCount", "DelayTime", "DownloadDir", "自动延时", "延时秒数" })
            {
                AppGlobal.config.setValue(key, "", false);
            }
            AppGlobal.config.setValue("SaveFolder", saveFolder, false);
            AppGlobal.config.setValue("登记保存文件夹", reportFolder, false);
            AppGlobal.config.setValue("SleepTimeout", "100", false);

            GatherManager.Instance.cc = new CookieContainer();
            GatherManager.Instance.cc.Add(new Cookie("skey", "@k1", "/", ".qq.com"));
            GatherManager.Instance.LoginedQQ = "20001";
        }

        public void Dispose()
        {
            // The job is stopped before the server and the folder go away, so a running job never
            // meets a missing server or folder.
            GatherManager.Instance.Stop();
            server.Stop();
            Directory.Delete(root, true);
        }

        static void WaitFor(Func<bool> condition)
        {
            // The wait is capped at 60 seconds, after which the test fails with "timed out".
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(20);
            }
        }

        static GatherTask Launch()
        {
            var task = new GatherTask { TargetQQ = QQ };
            GatherManager.Instance.AppendData(task);
            GatherManager.Instance.LaunchTask(1);
            return task;
        }

        GatherTask Run()
        {
            GatherTask task = Launch();
            // A task counts as finished once overtime has a value. Stop then leaves the manager
            // idle for the next Launch or for Dispose.
            WaitFor(() => task.overtime.HasValue);
            GatherManager.Instance.Stop();
            return task;
        }

        string[] Saved()
        {
            return Directory.Exists(saveFolder) ? Directory.GetFiles(saveFolder, "*", SearchOption.AllDirectories) : new string[0];
        }

        void DateAlbumB3YearsBack()
        {
            foreach (string photo in Directory.GetFiles(Path.Combine(root, "site", QQ, "albumB")))
            {
                File.SetLastWriteTime(photo, DateTime.Now.AddYears(-3));
            }
        }

        static int DataRows(string file)
        {
            using (var stream = File.OpenRead(file))
            {
                // LastRowNum is zero-based and row 0 is the header, so it equals the data row
                // count: 6 photos fill rows 0 to 6 and give 6.
                return WorkbookFactory.Create(stream).GetSheetAt(0).LastRowNum;
            }
        }

        [Fact]
        public void DownloadsPhotosUpToTheTrialLimitAndWritesBothReports()
        {
            // The default range 全部 takes albums of any date.
            DateAlbumB3YearsBack();
            GatherTask task = Run();

            Assert.Equal(GatherStatus.Over, task.status);
            // Six photos are found but only five are saved, because the trial allows five
            // ("免费试用5个"). Stage 1 lists all 6; stage 2 lists the 5 saved.
            Assert.Equal(5, Saved().Length);
            Assert.Equal(6, task.PhotoCount);
            string stage1 = Directory.GetFiles(reportFolder, QQ + "stage1-*.xls").Single();
            Assert.Equal(6, DataRows(stage1));
            string stage2 = Directory.GetFiles(reportFolder, QQ + "stage2-*.xls", SearchOption.AllDirectories).Single();
            Assert.Equal(5, DataRows(stage2));
            Assert.Contains("新增相片5个", task.remark);
            Assert.Contains("免费试用5个", task.remark);
        }

        [Fact]
        public void ASecondRunFindsTheFilesAndDownloadsNone()
        {
            Run();
            GatherTask second = Run();

            Assert.Equal(GatherStatus.Over, second.status);
            // The files from the first run are already on disk, so nothing new is fetched and the
            // count stays at five.
            Assert.Equal(0, second.NewPhotoCount);
            Assert.Equal(5, Saved().Length);
            Assert.StartsWith("访问成功，抓取相片0个。", second.remark);
        }

        [Fact]
        public void APausedTaskWaitsAndAStoppedOneEndsAbort()
        {
            // Every photo-list request first sleeps 2 seconds, which leaves time to act.
            AppGlobal.config.setValue("DelayAlbumCount", "1", false);
            AppGlobal.config.setValue("DelayTime", "2", false);
            GatherTask task = Launch();

            WaitFor(() => task.remark == "防风控暂时休眠");
            GatherManager.Instance.Pause();
            WaitFor(() => task.remark == "任务已暂停。");
            // The remark must hold through the 2-second delay, which shows that a paused task
            // doesn't go on to the next request.
            Thread.Sleep(1500);
            Assert.Equal("任务已暂停。", task.remark);
            Assert.Equal(GatherStatus.Spider, task.status);

            GatherManager.Instance.Resume();
            WaitFor(() => task.remark == "防风控暂时休眠");
            GatherManager.Instance.Stop();
            WaitFor(() => task.overtime.HasValue);

            Assert.Equal(GatherStatus.Abort, task.status);
            Assert.Equal("中断运行。", task.remark);
            // The stop comes during the first delay, before any photo list is read.
            Assert.Empty(Saved());
        }

        [Fact]
        public void WithAutoDelayAVideoIsSavedFromTheAddressItsLookupGives()
        {
            byte[] video = { 0, 0, 0, 0x18, 0x66 };
            File.WriteAllBytes(Path.Combine(root, "site", QQ, "albumA", "v.mp4"), video);
            AppGlobal.config.setValue("自动延时", "0", false);
            AppGlobal.config.setValue("延时秒数", "0", false);

            Run();

            Assert.Equal(video, File.ReadAllBytes(Path.Combine(saveFolder, QQ, "albumA", "0004.jpg")));
        }

        [Fact]
        public void AlbumsOutsideTheDateRangeAreSkippedAndTheNamingRuleNamesTheFolders()
        {
            DateAlbumB3YearsBack();
            AppGlobal.config.setValue("DateSearch", "最近一年", false);
            AppGlobal.config.setValue("专辑命名规则", "[序号]-[专辑名]", false);

            GatherTask task = Run();

            // Only albumA's photos fall within the last year. [序号] becomes 1 and [专辑名] becomes
            // albumA.
            Assert.Equal(1, task.AlbumCount);
            string[] folders = Directory.GetDirectories(Path.Combine(saveFolder, QQ)).Select(Path.GetFileName).ToArray();
            Assert.Equal(new[] { "1-albumA" }, folders);
            Assert.Equal(3, Saved().Length);
        }
    }
}
