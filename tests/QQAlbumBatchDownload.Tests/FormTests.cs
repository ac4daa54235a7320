using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Obremex.QQAlbumBatchDownload;
using Obremex.QQAlbumBatchDownload.Gather;
using Xunit;
using AppGlobal = Obremex.CommonLib.App.Global;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QQAlbumBatchDownload.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Single throws when the name matches no control or more than one, so a renamed or
        /// duplicated control fails the test here.
        /// </summary>
        static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        // Runs act on the first open form of type T that is not skip once it shows, from the
        // modal loop.
        static void WhenShown<T>(Action<T> act, Form skip = null) where T : Form
        {
            // A WinForms timer ticks on the UI thread, so it still fires inside the modal loop
            // that the next PerformClick blocks in. It must therefore be started before that
            // click.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f != skip);
                if (form != null)
                {
                    // Stopped before act so a later tick cannot run act a second time while act is
                    // still running.
                    timer.Stop();
                    act(form);
                }
            };
            timer.Start();
        }

        [Fact]
        public void AddingAccountsMakesOneTaskAndRowPerNumber()
        {
            // TaskList lives on a shared singleton, so tasks left over from other tests would
            // break the exact match below.
            GatherManager.Instance.TaskList.Clear();
            using (var form = new MainForm())
            {
                form.Show();
                // The blank line and padded number check that entries are trimmed and empty lines
                // are skipped.
                Find<TextBox>(form, "tbxTargets").Text = "10001\r\n\r\n 10002 \r\n";
                Find<Button>(form, "btnAdd").PerformClick();

                Assert.Equal(new[] { "10001", "10002" }, GatherManager.Instance.TaskList.Select(t => t.TargetQQ));
                Assert.All(GatherManager.Instance.TaskList, t => Assert.Equal(GatherStatus.Prepare, t.status));
                var rows = Find<ListView>(form, "lvTasks").Items;
                Assert.Equal(new[] { "10001", "10002" }, rows.Cast<ListViewItem>().Select(r => r.Text));
            }
        }

        [Fact]
        public void SigningInHandsThePastedCookiesToTheManager()
        {
            using (var form = new MainForm())
            {
                form.Show();
                Find<TextBox>(form, "tbxQQ").Text = "20001";
                WhenShown<WebLoginForm>(login =>
                {
                    Find<TextBox>(login, "tbxCookie").Text = "uin=o0020001; skey=@AbC123";
                    Find<Button>(login, "btnOK").PerformClick();
                });
                Find<Button>(form, "btnLogin").PerformClick();
            }

            Assert.Equal("20001", GatherManager.Instance.LoginedQQ);
            CookieContainer cc = GatherManager.Instance.cc;
            Assert.Equal("@AbC123", cc.GetCookies(new Uri("http://qzone.qq.com"))["skey"].Value);
            Assert.Equal("@AbC123", cc.GetCookies(new Uri("http://qq.com"))["skey"].Value);
        }

        [Fact]
        public void SettingsShowTheSavedValueAndSaveWhatTheBoxesHold()
        {
            AppGlobal.config.setValue("SaveFolder", "/saved/before", false);
            // An empty ThreadCount should show as 1.
            AppGlobal.config.setValue("ThreadCount", "", false);
            using (var form = new SettingForm())
            {
                form.Show();
                Assert.Equal("/saved/before", Find<TextBox>(form, "tbxSaveFolder").Text);
                Assert.Equal("1", Find<TextBox>(form, "tbxThreadCount").Text);

                Find<TextBox>(form, "tbxSaveFolder").Text = "/saved/after";
                Find<TextBox>(form, "tbxThreadCount").Text = "3";
                // Skips the settings form itself and closes whichever form Save opens next.
                WhenShown<Form>(message => message.Close(), form);
                Find<Button>(form, "btnSave").PerformClick();
            }

            // Reloading shows that the values were stored.
            AppGlobal.config.loadConfig();
            Assert.Equal("/saved/after", AppGlobal.config.getValue("SaveFolder"));
            Assert.Equal("3", AppGlobal.config.getValue("ThreadCount"));
        }
    }
}
