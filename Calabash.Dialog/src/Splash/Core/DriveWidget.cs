using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Calabash.Dialog.Splash.Core
{
    /// <summary>
    /// 启动任务驱动：按添加顺序在后台依次执行任务，按权重报告进度（0~100），全部完成后报告完成。
    /// 任务出错或被 Stop 时停止，不再报告完成。
    /// </summary>
    public class DriveWidget
    {
        /// <summary>
        /// The list keeps insertion order, which is the run order; the int is the task's weight.
        /// </summary>
        private readonly List<KeyValuePair<Delegate, int>> _tasks = new List<KeyValuePair<Delegate, int>>();

        private volatile bool _stopped;

        public event ProgressChangedHandler OnProgressChanged;
        public event ProgressChangedHandler OnProgressCompleted;

        /// <summary>
        /// 进度单元：报告的进度取此值的整数倍（0 为不取整）
        /// </summary>
        public int ProgressUnit { get; set; }

        /// <summary>
        /// 添加任务，任务可无参数或以驱动自身为唯一参数
        /// </summary>
        public void Add(Delegate handler, int weight)
        {
            _tasks.Add(new KeyValuePair<Delegate, int>(handler, weight));
        }

        public void Start()
        {
            _stopped = false;
            // Runs on a thread-pool task, so both progress events fire off the caller's thread.
            Task.Factory.StartNew(Run);
        }

        public void Stop()
        {
            _stopped = true;
        }

        private void Run()
        {
            double total = 0, done = 0;
            foreach (var task in _tasks)
            {
                // The total is summed before any task runs; e.g. weights 1 and 3 give 4.
                total += task.Value;
            }
            foreach (var task in _tasks)
            {
                // Stop is checked only between tasks, so a running task always finishes first.
                if (_stopped)
                {
                    return;
                }
                try
                {
                    if (task.Key.Method.GetParameters().Length == 0)
                    {
                        task.Key.DynamicInvoke();
                    }
                    else
                    {
                        // Any nonzero parameter count gets the driver itself as the one argument.
                        task.Key.DynamicInvoke(this);
                    }
                }
                catch (Exception ex)
                {
                    // DynamicInvoke wraps the task's exception, so the inner exception is logged
                    // when present.
                    CalabashTools.Log.Write(string.Format("splash task failed: {0}", ex.InnerException ?? ex), CalabashTools.Log.LogType.Error);
                    _stopped = true;
                    return;
                }
                done += task.Value;
                // With weights 1 and 3, the first task reports 25; a zero total reports 100.
                double percent = total > 0 ? done * 100d / total : 100d;
                if (ProgressUnit > 0)
                {
                    // Rounds down to the unit; e.g. 37 with a unit of 10 reports 30.
                    percent = Math.Floor(percent / ProgressUnit) * ProgressUnit;
                }
                OnProgressChanged?.Invoke(this, percent);
            }
            if (!_stopped)
            {
                OnProgressCompleted?.Invoke(this, 100d);
            }
        }
    }
}
