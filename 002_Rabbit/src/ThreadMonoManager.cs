/*
 * Runs queued actions on one background thread per instance, or inline when threading is disabled
 * by APP_CONFIG.IS_USE_THREAD or by the caller. RequestWork adds jobs under a lock, and ThreadWork
 * polls every millisecond, runs the oldest job, records any exception and then removes it. Each
 * Job calls its callback after finishing, so with threading on the callback runs on the worker
 * thread. Clearing isDoing on quit or destroy ends the polling loop.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Threading;

public class ThreadMonoManager : MonoBehaviour
{
    public class Job
    {
        private Action<Job> callback;
        private Action action;

        private Exception e = null;
        public bool isDoing { get; private set; }

        /// <summary>
        /// True once End received an exception from the action.
        /// </summary>
        public bool isError {
            get { return this.e != null; }
        }

        public Job(Action action, Action<Job> callback = null)
        {
            this.e = null;
            isDoing = true;
            this.action = action;
            this.callback = callback;
        }

        public void Start()
        {
            isDoing = true;
            action();
        }

        /// <summary>
        /// Stores the exception, clears isDoing and then invokes the callback, so the callback can
        /// already read isError.
        /// </summary>
        public void End(Exception e = null)
        {
            this.e = e;
            isDoing = false;
            if (callback != null)
            {
                callback(this);
            }
        }
    }

    private static int count = 0;
    private List<Job> jobList = new List<Job>();
    private UnityEngine.Object myLock = new UnityEngine.Object();
    private Thread thread;
    private bool isDoing = true;
    public int jobCount = 0;
    void Awake()
    {
        if (!APP_CONFIG.IS_USE_THREAD)
        {
            return;
        }
        thread = new Thread(ThreadWork);
        thread.Start();
        // Static count of worker threads started by all instances.
        count++;
        isDoing = true;
    }

    void Update()
    {
        if (!APP_CONFIG.IS_USE_THREAD)
        {
            return;
        }
        // Mirrors the queue length into a public field each frame; a job stays in the list while
        // it runs, so it is included.
        jobCount = this.jobList.Count;
    }

    private void OnApplicationQuit()
    {
        isDoing = false;
        if (!APP_CONFIG.IS_USE_THREAD)
        {
            return;
        }
    }

    private void OnDestroy()
    {
        isDoing = false;
        if (!APP_CONFIG.IS_USE_THREAD)
        {
            return;
        }
    }

    private void ThreadWork()
    {
        while (isDoing)
        {
            Thread.Sleep(1);
            Job job = null;
            if (jobList.Count > 0)
            {
                lock (myLock)
                {
                    // Jobs are taken from the front, so they run in the order they were queued.
                    job = jobList[0];
                }
                if (job.isDoing)
                {
                    try
                    {
                        job.Start();
                        job.End();
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.Message);
                        job.End(e);
                    }
                    lock (myLock)
                    {
                        jobList.Remove(job);
                        job = null;
                    }
                }
            }
        }
    }

    public void RequestWork(Action action, Action<Job> callback = null, bool isUseThread = true)
    {
        // Without threading, the action and callback run right here on the calling thread before
        // RequestWork returns.
        if (!APP_CONFIG.IS_USE_THREAD || !isUseThread)
        {
            var dobJob = new Job(action, callback);
            dobJob.Start();
            dobJob.End();
            return;
        }

        lock (myLock)
        {
            var job = new Job(action, callback);
            jobList.Add(job);
        }
    }
}
