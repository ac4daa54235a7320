/*
 * Base for background work: LaunchTask starts MultiThreadManager threads that call the virtual
 * execute_task, which subclasses override. Pause, Resume and Stop pass through to that manager.
 * EnableRunTask is the flag an override checks so it can quit early.
 */
using System;
using Obremex.CommonLib.App;
using Obremex.CommonLib.IO;
using System.Windows.Forms;
using Obremex.CommonLib.Net;
using Obremex.CommonLib.Common;
using System.Net;

namespace Obremex.QQAlbumBatchDownload
{
    public class TaskDownloadObject
    {
        private static TaskDownloadObject _Instance;
        public static TaskDownloadObject Instance
        {
            get { if (_Instance == null) { _Instance = new TaskDownloadObject(); } return TaskDownloadObject._Instance; }
        }

        protected MultiThreadManager mtmExecute;

        public CookieContainer cc;
        public MessageQuque mq;
        public DateTime LaunchTime;

        public TaskDownloadObject()
        {
            mtmExecute = new MultiThreadManager();

            cc = new CookieContainer();
            mq = new MessageQuque();
            LaunchTime = DateTime.Now;
        }

        private bool _EnableRunTask;
        public bool EnableRunTask
        {
            get { return _EnableRunTask; }
            set { _EnableRunTask = value; }
        }
        /// <summary>
        /// Threads are created only when none exist, as on the first launch or after Stop removed
        /// them all; otherwise the call only sets EnableRunTask again. A blank SleepTimeout gives
        /// 10000, and a non-numeric value makes int.Parse throw.
        /// </summary>
        public void LaunchTask(int ThreadCount = 1)
        {
            EnableRunTask = true;
            if (mtmExecute.GetThreadCount() == 0)
            {
                //启动时间
                LaunchTime = DateTime.Now;

                string sleepTimeout= Obremex.CommonLib.App.Global.config.getValue("SleepTimeout");
                int sleep = string.IsNullOrEmpty(sleepTimeout) ? 10000 : int.Parse(sleepTimeout);
                mtmExecute.ChangeSleepTimeOut(sleep);

                //添加工作线程
                mtmExecute.AddThread(new ExecuteCallbackFunction(this.execute_task), null,ThreadCount);
                //启动线程集合
                mtmExecute.Start();
            }
        }
        protected virtual bool execute_task(object param)
        {
            return true;
        }
        public void Pause()
        {
            mtmExecute.Pause();
        }
        public void Resume()
        {
            mtmExecute.Resume();
        }
        public void Stop()
        {
            // The flag is cleared before the threads are removed, so a pass already running can
            // see it and stop between tasks.
            EnableRunTask = false;

            mtmExecute.RemoveAllThread();
            mtmExecute.Stop();
        }
        public bool IsPause
        {
            get { return mtmExecute.IsPause; }
        }
    }
}
