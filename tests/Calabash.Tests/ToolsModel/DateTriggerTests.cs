using System;
using System.Threading;
using Calabash.Tools.Model.Trigger;
using Xunit;

namespace Calabash.Tests.ToolsModel
{
    public class DateTriggerTests
    {
        /// <summary>
        /// Counts DateChanged raises during the wait, plus 2.5 s.
        /// </summary>
        private static int CountDateChanged(DateTime? lastSignIn, int waitMs, int zeroPointSeekSecond = 0)
        {
            int count = 0;
            // Built off xunit's context: the trigger's BackgroundWorker never completes, and xunit
            // would wait for that operation before ending the test. Built as DanmuPro's
            // SignInDanmuListHandler builds it: the cutoff in an object initializer.
            DateTrigger trigger = null;
            Thread thread = new Thread(() =>
            {
                trigger = new DateTrigger { ZeroPointSeekSecond = zeroPointSeekSecond };
                trigger.DateChanged += (s, e) => Interlocked.Increment(ref count);
            });
            thread.Start();
            // Joined, so that trigger is assigned before it is used below.
            thread.Join();
            if (lastSignIn != null)
            {
                trigger.LastSignInDateTime = lastSignIn.Value;
                trigger.IsFirstEnter = true;
            }
            // The trigger ticks once a second on a pool thread, which may start late under load.
            for (int i = 0; i < waitMs / 100 && count == 0; i++) Thread.Sleep(100);
            // Over two further ticks, so a second raise would be counted.
            Thread.Sleep(2500);
            return count;
        }

        [Fact]
        public void LastSignInOnAnEarlierDayRaisesDateChangedOnce()
        {
            Assert.Equal(1, CountDateChanged(DateTime.Now.AddDays(-1), 15000));
        }

        [Fact]
        public void LastSignInOnTheSameDayOfAnEarlierMonthRaisesDateChangedOnce()
        {
            // The same day of the month a year back: a check on the day number alone would miss
            // it.
            Assert.Equal(1, CountDateChanged(DateTime.Now.AddYears(-1), 15000));
        }

        [Fact]
        public void LastSignInTodayRaisesNothing()
        {
            Assert.Equal(0, CountDateChanged(DateTime.Now, 1000));
        }

        [Fact]
        public void ACutoffAnHourAheadRaisesNothingAtStart()
        {
            // The cutoff is now plus one hour in seconds: at 10:00 (36000 s) it is 39600 s, 11:00.
            Assert.Equal(0, CountDateChanged(null, 1000, (int)DateTime.Now.TimeOfDay.TotalSeconds + 3600));
        }
    }
}
