// Stand-in for the maker's shared library (Obremex.CommonLib.Common): worker threads, a message
// queue and a keyed cache. Only the members this program calls.
using System;
using System.Collections.Generic;
using System.Threading;
using Obremex.CommonLib.App;

namespace Obremex.CommonLib.Common
{
    /// <summary>
    /// One call of a worker; false ends that worker.
    /// </summary>
    public delegate bool ExecuteCallbackFunction(object param);

    /// <summary>
    /// Runs worker threads that call their callback, sleep the sleep time-out between calls and
    /// wait while paused. Stop and RemoveAllThread only signal the workers, so they never block.
    /// </summary>
    public class MultiThreadManager
    {
        private class Worker
        {
            public Thread Thread;
            public volatile bool Stopped;
        }

        private readonly List<Worker> workers = new List<Worker>();
        private readonly ManualResetEvent running = new ManualResetEvent(true);
        private volatile int sleepTimeOut = 1000;

        public void AddThread(ExecuteCallbackFunction callback, object param, int count)
        {
            lock (workers)
            {
                for (int i = 0; i < count; i++)
                {
                    Worker worker = new Worker();
                    worker.Thread = new Thread(() => Run(worker, callback, param));
                    worker.Thread.IsBackground = true;
                    workers.Add(worker);
                }
            }
        }

        public void Start()
        {
            lock (workers)
            {
                foreach (Worker worker in workers)
                {
                    if ((worker.Thread.ThreadState & ThreadState.Unstarted) != 0)
                    {
                        worker.Thread.Start();
                    }
                }
            }
        }

        public void Pause()
        {
            running.Reset();
        }

        public void Resume()
        {
            running.Set();
        }

        public bool IsPause
        {
            get { return !running.WaitOne(0); }
        }

        /// <summary>
        /// Ends every worker after its current call; a paused manager is released.
        /// </summary>
        public void Stop()
        {
            lock (workers)
            {
                foreach (Worker worker in workers)
                {
                    worker.Stopped = true;
                }
            }
            running.Set();
        }

        public void RemoveAllThread()
        {
            Stop();
            lock (workers)
            {
                workers.Clear();
            }
        }

        public int GetThreadCount()
        {
            lock (workers)
            {
                return workers.Count;
            }
        }

        /// <summary>In milliseconds.</summary>
        public void ChangeSleepTimeOut(int sleep)
        {
            sleepTimeOut = sleep;
        }

        private void Run(Worker worker, ExecuteCallbackFunction callback, object param)
        {
            while (!worker.Stopped)
            {
                running.WaitOne();
                if (worker.Stopped || !callback(param))
                {
                    break;
                }
                Thread.Sleep(sleepTimeOut);
            }
        }
    }

    /// <summary>
    /// Messages for the user; this stand-in writes each to the log.
    /// </summary>
    public class MessageQuque
    {
        public void AddInfo(string message, bool isError)
        {
            if (isError)
            {
                Log.OutputError(message);
            }
            else
            {
                Log.OutputInfo(message);
            }
        }
    }

    /// <summary>
    /// A queue that keeps one entry per key, in the order keys first came; a later Enqueue of the
    /// same key replaces its item in place. The message is a note on the change and is not kept.
    /// </summary>
    public class SmartCache<T>
    {
        private readonly List<string> keys = new List<string>();
        private readonly Dictionary<string, T> items = new Dictionary<string, T>();

        public void Enqueue(string key, T item, string message)
        {
            lock (items)
            {
                if (!items.ContainsKey(key))
                {
                    keys.Add(key);
                }
                items[key] = item;
            }
        }

        public List<T> Dequeue(int count)
        {
            List<T> list = new List<T>();
            lock (items)
            {
                while (list.Count < count && keys.Count > 0)
                {
                    list.Add(items[keys[0]]);
                    items.Remove(keys[0]);
                    keys.RemoveAt(0);
                }
            }
            return list;
        }

        public void Clear()
        {
            lock (items)
            {
                keys.Clear();
                items.Clear();
            }
        }
    }
}
