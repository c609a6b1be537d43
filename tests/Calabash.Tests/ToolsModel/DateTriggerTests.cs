using System;
using System.Threading;
using Calabash.Tools.Model.Trigger;
using Xunit;

namespace Calabash.Tests.ToolsModel
{
    public class DateTriggerTests
    {
        private static int CountDateChanged(DateTime lastSignIn)
        {
            int count = 0;
            DateTrigger trigger = new DateTrigger();
            trigger.DateChanged += (s, e) => Interlocked.Increment(ref count);
            trigger.LastSignInDateTime = lastSignIn;
            trigger.IsFirstEnter = true;
            Thread.Sleep(3500);
            return count;
        }

        [Fact]
        public void LastSignInOnAnEarlierDayRaisesDateChangedOnce()
        {
            Assert.Equal(1, CountDateChanged(DateTime.Now.AddDays(-1)));
        }

        [Fact]
        public void LastSignInTodayRaisesNothing()
        {
            Assert.Equal(0, CountDateChanged(DateTime.Now));
        }
    }
}
