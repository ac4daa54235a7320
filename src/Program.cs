/*
 * Starts the Windows Forms app and runs MainForm on the STA main thread until it closes.
 */
using System;
using System.Windows.Forms;
using Obremex.CommonLib.App;

namespace Obremex.QQAlbumBatchDownload
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Loaded before the form, so LaunchTask can read SleepTimeout.
            Obremex.CommonLib.App.Global.config.loadConfig();
            Application.Run(new MainForm());
        }
    }
}
