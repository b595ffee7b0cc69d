// Stands in for Xamarin.Android's Android API: Android.OS, Android.Runtime, Android.Util and
// Java.Lang, with only what the app calls. Looper is the main thread and the binder thread that
// Android runs the app's work on; it also counts that work, so that Instrumentation can wait for it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace Android.OS
{
    public class Bundle
    {
    }

    public static class Process
    {
        /// <summary>
        /// Stand-in: true once the app has killed its own process; the launcher then ends.
        /// </summary>
        public static bool Killed { get; private set; }

        public static int MyPid()
        {
            return Environment.ProcessId;
        }

        public static void KillProcess(int pid)
        {
            Killed |= pid == MyPid();
        }
    }

    /// <summary>
    /// A thread that runs the work posted to it in order. It is also the scheduler of the tasks
    /// that this work starts, which run on the thread pool, so that WaitForIdle counts them too.
    /// An exception in any of them crashes the app: WaitForIdle throws it.
    /// </summary>
    public sealed class Looper : TaskScheduler
    {
        static readonly object idle = new object();
        static int pending;
        static Exception crash;

        readonly BlockingCollection<Task> queue = new BlockingCollection<Task>();
        readonly Thread thread;

        public static Looper MainLooper { get; } = new Looper("main");

        internal Looper(string name)
        {
            thread = new Thread(() =>
            {
                foreach (Task task in queue.GetConsumingEnumerable())
                {
                    Run(task);
                }
            });
            thread.IsBackground = true;
            thread.Name = name;
            thread.Start();
        }

        public bool IsCurrentThread
        {
            get { return Thread.CurrentThread == thread; }
        }

        internal void Post(Action action)
        {
            new Task(_ => action(), this).Start(this);
        }

        internal static void WaitForIdle()
        {
            lock (idle)
            {
                while (pending > 0)
                {
                    Monitor.Wait(idle);
                }
                Exception e = crash;
                crash = null;
                if (e != null)
                {
                    ExceptionDispatchInfo.Throw(e);
                }
            }
        }

        protected override void QueueTask(Task task)
        {
            lock (idle)
            {
                pending++;
            }
            if (task.AsyncState == this)
            {
                queue.Add(task);
            }
            else
            {
                ThreadPool.UnsafeQueueUserWorkItem(_ => Run(task), null);
            }
        }

        void Run(Task task)
        {
            TryExecuteTask(task);
            lock (idle)
            {
                crash = crash ?? task.Exception?.InnerException;
                if (--pending == 0)
                {
                    Monitor.PulseAll(idle);
                }
            }
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return false;
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            return queue.ToArray();
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Util
{
    // MainActivity names this namespace but calls nothing in it.
    internal static class Log
    {
    }
}

namespace Java.Lang
{
    public class Object
    {
    }
}
