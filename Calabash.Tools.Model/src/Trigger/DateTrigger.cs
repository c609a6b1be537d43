/*
 * Raises day, week, month and year change events from a polling loop on a BackgroundWorker that
 * the constructor starts at once. The clock is shifted back by ZeroPointSeekSecond, so a day ends
 * that many seconds after midnight. LastDay is the baseline for the day check and Last for the
 * other three. Each tick compares them with the shifted now, raises each event whose check
 * differs, and, if any fired, resets both baselines. Handlers run on the worker thread, and the
 * baselines are written both there and by the ZeroPointSeekSecond setter on the caller's thread.
 */
using Calabash.Tools.Model.Event;
using CalabashTools;
using System;
using System.ComponentModel;
using System.Threading;

namespace Calabash.Tools.Model.Trigger
{
    /// <summary>
    /// 日期触发器（年月日）
    /// </summary>
    public class DateTrigger : ITrigger
    {
        /// <summary>
        /// 当日期改变的事件
        /// </summary>
        public event DateEventHandler DateChanged;
        /// <summary>
        /// 当星期改变的事件
        /// </summary>
        public event DateEventHandler WeekChanged;
        /// <summary>
        /// 当月改变的事件
        /// </summary>
        public event DateEventHandler MonthChanged;
        /// <summary>
        /// 当年改变的事件
        /// </summary>
        public event DateEventHandler YearChanged;

        /// <summary>
        /// 间隔时间 1000毫秒为1秒
        /// </summary>
        public virtual int Interval { get; set; }
        /// <summary>
        /// 零点寻找秒数 默认为0 拓展为向秒数以前寻找零点
        /// </summary>
        public int ZeroPointSeekSecond
        {
            get { return _zeroPointSeekSecond; }
            // The baselines follow the shifted clock: set after construction (by an object
            // initializer), the new cutoff takes them again.
            set { _zeroPointSeekSecond = value; Last = LastDay = DateTimeZeroPointSeekSecond(); }
        }
        private int _zeroPointSeekSecond;
        private DateTime Last;
        private DateTime LastDay;
        private bool _isFirstEnter = false;
        /// <summary>
        /// 是否首次进入
        /// </summary>
        public bool IsFirstEnter
        {
            get
            {
                return this._isFirstEnter;
            }
            set
            {
                this._isFirstEnter = value;
            }
        }
        /// <summary>
        /// 上次签到日期时间
        /// </summary>
        public DateTime LastSignInDateTime { get; set; }

        private int _secondStampNow = 0;
        private bool _stop = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DateTrigger()
        {
            this._secondStampNow = CalabashTools.DateTimeBLL.CurrentSecondStamp();
            // Interval is set before StartTiming so the first Sleep already uses 1000 ms; an
            // object initializer can change it only after the worker is running.
            this.Interval = 1000;
            this.StartTiming();
        }

        /// <summary>
        /// 开始计时
        /// </summary>
        private void StartTiming()
        {
            Last = DateTimeZeroPointSeekSecond();
            LastDay = DateTimeZeroPointSeekSecond();
            BackgroundWorker b = new BackgroundWorker();
            b.DoWork += (sender, e) =>
            {
                do
                {
                    // Lets a caller seed the day baseline once from LastSignInDateTime. Set
                    // LastSignInDateTime first, then IsFirstEnter = true, since the loop copies
                    // the date as soon as it sees the flag. Example: a last sign-in of yesterday
                    // makes DateChanged fire on that same tick, and an unset LastSignInDateTime
                    // (DateTime.MinValue) fires it too.
                    if (this.IsFirstEnter)
                    {
                        LastDay = this.LastSignInDateTime;
                        this.IsFirstEnter = false;
                    }
                    // All four checks run each tick without short-circuiting. On 1 January the
                    // day, month and year events therefore fire together, plus the week event if
                    // the week start also differs.
                    int Flag = 0; 
                    if (this.IsTriggerNewDate(LastDay))
                    {
                        Flag++;
                    }
                    if (this.IsTriggerNewWeek(Last))
                    {
                        Flag++;
                    }
                    if (this.IsTriggerNewMonth(Last))
                    {
                        Flag++;
                    }
                    if (this.IsTriggerNewYear(Last))
                    {
                        Flag++;
                    }
                    // Both baselines move only when something fired, which also discards a seeded
                    // LastSignInDateTime after its first day event.
                    if(Flag != 0)
                    {
                        Last = DateTimeZeroPointSeekSecond();
                        LastDay = DateTimeZeroPointSeekSecond();
                    }
                    // Interval is reread each tick, so a change applies from the next sleep.
                    // Thread.Sleep throws for negatives other than -1, which ends DoWork.
                    Thread.Sleep(this.Interval);
                } while (!_stop);
            };            
            b.RunWorkerAsync();
        }


        /// <summary>
        /// Compares the whole calendar date, so 5 March and 5 April count as different days.
        /// </summary>
        private bool IsTriggerNewDate(DateTime Last)
        {
            DateTime now = this.DateTimeZeroPointSeekSecond();
            if (Last.Date != now.Date)
            {
                ConsoleBLL.WriteLine(ZeroPointSeekSecond + "  " + Last.Day + "  " + now.Day, ConsoleColor.White);
                if (this.DateChanged != null)
                {
                    // The day event carries the shifted time, whereas the week, month and year
                    // events below carry unshifted DateTime.Now.
                    this.DateChanged(this, new DateEventArgs()
                    {
                        Date = this.DateTimeZeroPointSeekSecond()
                    });
                }
                return true;
            }
            return false;
        }

        private bool IsTriggerNewWeek(DateTime Last)
        {
            // This check uses the shifted current time, like the day check.
            if (!(DateTimeBLL.WeekStartStampByDate(Last) == DateTimeBLL.WeekStartStampByDate(this.DateTimeZeroPointSeekSecond())))
            {
                if (this.WeekChanged != null)
                {
                    this.WeekChanged(this, new DateEventArgs()
                    {
                        Date = DateTime.Now
                    });
                }
                return true;
            }
            return false;
        }

        private bool IsTriggerNewMonth(DateTime Last)
        {
            // Only the month number is compared, so a baseline in March and a shifted now in March
            // of the next year raise no month event, though the year check then fires.
            if (Last.Month != this.DateTimeZeroPointSeekSecond().Month)
            {
                if (this.MonthChanged != null)
                {
                    this.MonthChanged(this, new DateEventArgs()
                    {
                        Date = DateTime.Now
                    });
                }
                return true;
            }
            return false;
        }

        private bool IsTriggerNewYear(DateTime Last)
        {
            if (Last.Year != this.DateTimeZeroPointSeekSecond().Year)
            {
                if (this.YearChanged != null)
                {
                    this.YearChanged(this, new DateEventArgs()
                    {
                        Date = DateTime.Now
                    });
                }
                return true;
            }
            return false;
        }

        private DateTime DateTimeZeroPointSeekSecond()
        {
            // Example: with ZeroPointSeekSecond = 3600, at 00:30 real time this returns 23:30 of
            // the previous day, so DateChanged fires only once real time passes 01:00; a negative
            // value shifts the clock forward instead.
            return DateTime.Now.AddSeconds(this.ZeroPointSeekSecond * -1);
        }
    }
}
