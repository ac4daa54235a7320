namespace Obremex.QQAlbumBatchDownload
{
    using System;
    using System.Windows.Forms;
    using Obremex.QQAlbumBatchDownload.Gather;

    /// <summary>
    /// MainForm Class
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Set once the finished message has been shown for the current run.
        /// </summary>
        private bool finishedAlerted;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainForm"/> class
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// btnLogin_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            string qq = tbxQQ.Text.Trim();
            if (string.IsNullOrEmpty(qq))
            {
                MessageBox.Show("请输入QQ号码！");
                return;
            }

            // Every task reads the signed-in cookies and number from the manager.
            QQSpaceExSite site = new QQSpaceExSite();
            if (site.Login(qq))
            {
                GatherManager.Instance.cc = site.cc;
                GatherManager.Instance.LoginedQQ = qq;
                this.Text = string.Format("QQ相册批量下载 - {0}", qq);
            }
        }

        /// <summary>
        /// btnAdd_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            int count = 0;
            foreach (string line in tbxTargets.Lines)
            {
                string qq = line.Trim();
                if (string.IsNullOrEmpty(qq))
                {
                    continue;
                }
                GatherTask task = new GatherTask();
                task.TargetQQ = qq;
                GatherManager.Instance.AppendData(task);
                ShowTask(task);
                count++;
            }

            if (count == 0)
            {
                MessageBox.Show("请输入要下载的QQ号码，每行一个！");
            }
        }

        /// <summary>
        /// btnStart_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnStart_Click(object sender, EventArgs e)
        {
            string threadCount = Obremex.CommonLib.App.Global.config.getValue("ThreadCount");
            if (string.IsNullOrEmpty(threadCount))
            {
                threadCount = "1";
            }
            finishedAlerted = false;
            GatherManager.Instance.LaunchTask(int.Parse(threadCount));
        }

        /// <summary>
        /// btnPause_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnPause_Click(object sender, EventArgs e)
        {
            if (GatherManager.Instance.IsPause)
            {
                GatherManager.Instance.Resume();
                btnPause.Text = "暂停";
            }
            else
            {
                GatherManager.Instance.Pause();
                btnPause.Text = "继续";
            }
        }

        /// <summary>
        /// btnStop_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnStop_Click(object sender, EventArgs e)
        {
            GatherManager.Instance.Stop();
            btnPause.Text = "暂停";
        }

        /// <summary>
        /// btnSetting_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            using (SettingForm form = new SettingForm())
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// timerRefresh_Tick
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            GatherManager manager = GatherManager.Instance;
            var changed = manager.MonitorCache.Dequeue(100);
            foreach (GatherTask task in changed)
            {
                ShowTask(task);
            }
            lblStatus.Text = string.Format("运行中：{0}个  已完成：{1}个  失败：{2}个", manager.WorkingCount, manager.FinishedCount, manager.FailedCount);

            // The message comes once, when a change leaves no task unfinished.
            if (changed.Count == 0 || finishedAlerted || manager.TaskList.Count == 0)
            {
                return;
            }
            if (manager.TaskList.TrueForAll(t => t.status == GatherStatus.Over || t.status == GatherStatus.Abort))
            {
                finishedAlerted = true;
                string finishedAlert = Obremex.CommonLib.App.Global.config.getValue("FinishedAlert");
                if (string.IsNullOrEmpty(finishedAlert))
                {
                    finishedAlert = "true";
                }
                if (finishedAlert == "true")
                {
                    MessageBox.Show("所有任务已完成！");
                }
            }
        }

        /// <summary>
        /// Shows the task in its row, keyed by its QQ number; the row is added the first time.
        /// </summary>
        /// <param name="task">task</param>
        private void ShowTask(GatherTask task)
        {
            ListViewItem item = lvTasks.Items[task.TargetQQ];
            if (item == null)
            {
                item = lvTasks.Items.Add(task.TargetQQ, task.TargetQQ, -1);
                item.SubItems.AddRange(new string[] { "", "", "", "", "" });
            }
            item.SubItems[1].Text = StatusText(task.status);
            item.SubItems[2].Text = task.AlbumCount.ToString();
            item.SubItems[3].Text = task.PhotoCount.ToString();
            item.SubItems[4].Text = task.NewPhotoCount.ToString();
            item.SubItems[5].Text = task.remark;
        }

        /// <summary>
        /// The status as the task list shows it.
        /// </summary>
        /// <param name="status">status</param>
        /// <returns>the text</returns>
        private static string StatusText(GatherStatus status)
        {
            switch (status)
            {
                case GatherStatus.Spider:
                    return "获取列表";
                case GatherStatus.Download:
                    return "下载中";
                case GatherStatus.Over:
                    return "完成";
                case GatherStatus.Abort:
                    return "中断";
                default:
                    return "等待";
            }
        }
    }
}
