/*
 * Carries the single DateTime that each DateTrigger event passes to its handlers.
 */
using System;

namespace Calabash.Tools.Model.Event
{
    public class DateEventArgs
    {
        /// <summary>
        /// 事件触发时间
        /// </summary>
        public DateTime Date { get; set; }
    }
}
