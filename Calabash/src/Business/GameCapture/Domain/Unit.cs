/*
 * Keeps the fixed set of display lines for one unit and scrolls them as comments arrive and
 * expire. The second constructor fills MaxDanmuCount slots with placeholder lines (text "睿", color
 * 0), optionally pins a cut-off line in the last slot, and creates a timer when a disappear time
 * is given. AddDanmu fills the topmost placeholder, or drops the oldest line and appends the new
 * one when none is left, and starts the timer while showDataCount is positive. When the timer
 * fires, DispearAction removes the top line, appends a placeholder, raises OnDanmuUpdate and may
 * restart the timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Calabash.Business.GameCapture.Domain
{
    class Unit
    {
        /// <summary>
        /// Null unless the second constructor got a positive dispearTime; every use checks for
        /// null, so units without expiry never schedule anything.
        /// </summary>
        System.Timers.Timer dispearTimer;
        AutoResetEvent autoResetEvent = new AutoResetEvent(true);
        /// <summary>
        /// AddDanmu runs on request threads and DispearAction on the timer's pool thread: both take this lock.
        /// </summary>
        readonly object lockThis = new object();
        /// <summary>
        /// Net count of shown comments: +1 for each AddDanmu, -1 when a full list scrolls (so that
        /// add nets zero) and -1 for each expiry. AddDanmu starts the timer only while it is at
        /// least 1.
        /// </summary>
        int showDataCount = 0;
        Danmu firstDanmu;
        /// <summary>
        /// Timer interval in milliseconds; e.g. dispearTime 2.5 gives 2500, and the cast drops any
        /// fraction of a millisecond.
        /// </summary>
        int timeout;

      
        /// <summary>
        /// Within this class it is raised only from DispearAction while lockThis is held, so
        /// AddDanmu calls from other threads wait until the handler returns.
        /// </summary>
        internal Action OnDanmuUpdate;
        /// <summary>
        /// 弹幕ID
        /// </summary>
        internal string Id { get; private set; }
        /// <summary>
        /// 弹幕列表
        /// </summary>
        internal List<Danmu> DanmuList { get; private set; }
        /// <summary>
        /// 弹幕最大数量
        /// </summary>
        internal int MaxDanmuCount { get; private set; }
        /// <summary>
        /// 切除规则
        /// </summary>
        internal CutOffRule CutOffRule { get; private set; }
        /// <summary>
        /// 消失时间（秒）
        /// </summary>
        internal decimal DispearTime { get; private set; }

        /// <summary>
        /// This form leaves DanmuList empty and MaxDanmuCount at 0, and creates no timer whatever
        /// dispearTime is.
        /// </summary>
        internal Unit(string id,decimal dispearTime = 0)
        {
           
            this.Id = id;
            this.DispearTime = dispearTime;
            this.DanmuList = new List<Danmu>();
            this.timeout = (int)(dispearTime * 1000);
        }

        internal Unit(string id,int maxDanmuCount,CutOffRule cutOffRule,decimal dispearTime = 0)
        {
            this.timeout = (int)(dispearTime * 1000);
            this.DispearTime = dispearTime;
            this.Id = id;
            this.MaxDanmuCount = maxDanmuCount;
            this.CutOffRule = cutOffRule;
            this.DanmuList = new List<Danmu>();
            // Every slot starts as a placeholder with text "睿" and color 0, which AddDanmu and
            // DispearAction use to tell empty lines from shown ones.
            for (int i = 0; i < MaxDanmuCount; i++)
            {
                DanmuList.Add(new Danmu("睿", 0));
            }
            // With a cut-off rule, the last slot holds its text for good, so maxDanmuCount must be
            // at least 1 here or index -1 throws. AddDanmu and DispearAction keep that slot last.
            if (cutOffRule != null)
            {
                DanmuList[MaxDanmuCount - 1].SetDanmu(this.CutOffRule.Txt, this.CutOffRule.Color);
            }
            // Elapsed runs DispearAction on a pool thread; the timer is only created here and is
            // first started by AddDanmu.
            if (dispearTime > 0)
            {
                dispearTimer = new System.Timers.Timer(timeout);
                dispearTimer.Elapsed += (s, e) => { DispearAction(); };
            }
        }



        /// <summary>
        /// 添加弹幕
        /// </summary>
        /// <param name="danmu"></param>
        internal void AddDanmu(Danmu danmu ,int? insertLine = null)
        {
            lock (lockThis)
            {
                showDataCount++;
                if (!insertLine.HasValue)
                {
                    // Fills the topmost empty slot in place, keeping that slot's Danmu object and
                    // Id, so lines fill from the top down.
                    var placeholder = DanmuList.FirstOrDefault(x => x.Txt == "睿" && x.Color == 0);
                    if (placeholder != null)
                    {
                        placeholder.Txt = danmu.Txt;
                        placeholder.Color = danmu.Color;
                    }
                    else
                    {
                        // With no placeholder left, the oldest line at index 0 is dropped. With a
                        // cut-off rule, the pinned slot is lifted off first and re-added after the
                        // new line so it stays last; this relies on the list length staying
                        // MaxDanmuCount.
                        if (CutOffRule != null)
                        {
                            var cutoff = DanmuList[MaxDanmuCount - 1];
                            DanmuList.RemoveAt(MaxDanmuCount - 1);
                            DanmuList.RemoveAt(0);
                            DanmuList.Add(new Danmu(danmu.Txt, danmu.Color));
                            DanmuList.Add(cutoff);
                        }
                        else
                        {
                            DanmuList.RemoveAt(0);
                            DanmuList.Add(new Danmu(danmu.Txt, danmu.Color));
                        }

                        // A full list only scrolls, so the count taken at the top is undone; e.g.
                        // 3 slots with a cut-off, [A, B, -] plus C becomes [B, C, -].
                        showDataCount--;
                    }
                }
                else
                {
                    // A given line takes the comment in place.
                    DanmuList[insertLine.Value] = new Danmu(danmu.Txt, danmu.Color);
                }
                // Snapshot of the top line that DispearAction compares by Id, so an expiry removes
                // only the line that was on top when the latest add or expiry finished.
                firstDanmu = DanmuList.FirstOrDefault();
                if (showDataCount >= 1)
                {
                    DispearScheduler();
                }
            }
        }

        internal void DispearAction()
        {
            lock (lockThis)
            {
                // Stopped first so the auto-repeating timer does not fire again while this tick
                // works; it restarts only through the check below or through AddDanmu.
                if (dispearTimer != null)
                {
                    dispearTimer.Stop();
                }
                var currentFirst = DanmuList.FirstOrDefault();
                // Removes the top line only when it is still the last snapshot; with an empty list
                // or no snapshot, nothing moves and no update is raised.
                if (firstDanmu != null && currentFirst != null && firstDanmu.Id == currentFirst.Id)
                {
                    if (this.CutOffRule == null)
                    {
                        DanmuList.RemoveAt(0);
                        DanmuList.Add(new Danmu("睿", 0));
                    }
                    else
                    {
                        // Uses the same pinning as AddDanmu: the cut-off comes out, the top line
                        // is dropped, a placeholder is appended and the cut-off goes back, e.g.
                        // [A, B, -] becomes [B, 睿, -].
                        var cutoff = DanmuList[MaxDanmuCount - 1];
                        DanmuList.RemoveAt(MaxDanmuCount - 1);
                        DanmuList.RemoveAt(0);
                        DanmuList.Add(new Danmu("睿", 0));
                        DanmuList.Add(cutoff);
                    }
                    if (OnDanmuUpdate != null)
                    {
                        OnDanmuUpdate();
                    }
                
                    // An expiry removes one shown comment, so the count drops by one.
                    showDataCount--;
                }


           
                firstDanmu = DanmuList.FirstOrDefault();

                // Reschedules only when the new top line's text differs from the placeholder text
                // and its color is not 0; otherwise the timer stays stopped until the next
                // AddDanmu.
                if (firstDanmu != null && firstDanmu.Txt != "睿" && firstDanmu.Color != 0)
                {
                    DispearScheduler();
                }
            }
        }

        /// <summary>
        /// Starts the timer when one exists; both callers in this class call it while holding
        /// lockThis.
        /// </summary>
        internal void DispearScheduler()
        {
            if (dispearTimer != null)
            {
                
                dispearTimer.Start();
            }
        }

    }
}
