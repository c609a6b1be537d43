/*
 * Measures elapsed time since the public startTime field. A one-second DispatcherTimer, started
 * when the single instance is built, caches the current second stamp. GetStartDuration formats the
 * gap between that cached stamp and startTime.
 */
using System;
using System.Windows.Threading;

namespace DanmuPro.Model.Storage
{
    internal class TimerStorage
    {
        private static TimerStorage _instance;
        private DispatcherTimer _timerDiff = null;
        private long _currentTime = 0;

        public long startTime = 0;

        private TimerStorage()
        {
            InitTimer();
        }

        internal static TimerStorage Instance()
        {
            if (_instance == null)
            {
                _instance = new TimerStorage();
            }

            return _instance;
        }

        internal string GetStartDuration()
        {
            // This reads the value cached by the last tick, so it can lag real time by up to a
            // second. For example, startTime 1000 with a cached 1065 passes 65 to FormatDuration.
            return CalabashTools.DateTimeBLL.FormatDuration(_currentTime - startTime);
        }

        private void InitTimer()
        {
            if (_timerDiff == null)
            {
                // Until the first tick, about a second after construction, _currentTime stays 0.
                // The timer runs its ticks on the dispatcher of the thread that first calls
                // Instance.
                _timerDiff = new DispatcherTimer();
                _timerDiff.Interval = TimeSpan.FromSeconds(1);
                _timerDiff.Tick += _TimerDiff_Tick;
                _timerDiff.Start();
            }
        }

        private void _TimerDiff_Tick(object sender, EventArgs e)
        {
            _currentTime = CalabashTools.DateTimeBLL.CurrentSecondStamp();
        }

    }
}
