using System.Collections.Generic;
using System.Threading;
using Calabash.Dialog.Splash.Core;
using Xunit;

// Under Mono the test classes run one at a time, as in Calabash.Tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calabash.Tests.Dialog
{
    public class SplashDriveTests
    {
        [Fact]
        public void TasksRunInOrderWithProgressByWeightThenCompleteOnce()
        {
            var order = new List<string>();
            var progress = new List<double>();
            int completed = 0;
            var done = new ManualResetEvent(false);
            var drive = new DriveWidget();
            drive.Add(new System.Action<object>(s => order.Add("paths")), 1);
            drive.Add(new System.Action<object>(s => order.Add("services")), 3);
            drive.OnProgressChanged += (s, p) => progress.Add(p);
            drive.OnProgressCompleted += (s, p) => { completed++; done.Set(); };

            drive.Start();

            // Completion is signalled through the event, so the test waits up to five seconds for
            // it rather than assuming Start returns after it.
            Assert.True(done.WaitOne(5000));
            Assert.Equal(new[] { "paths", "services" }, order);
            // Weights 1 and 3 out of 4: progress is 1/4 = 25 after the first task and 100 after
            // both.
            Assert.Equal(new[] { 25d, 100d }, progress);
            Assert.Equal(1, completed);
        }

        [Fact]
        public void AFailingTaskStopsTheDriveWithoutCompletion()
        {
            bool laterRan = false, completed = false;
            var drive = new DriveWidget();
            drive.Add(new System.Action<object>(s => { throw new System.InvalidOperationException("service missing"); }), 1);
            drive.Add(new System.Action<object>(s => laterRan = true), 1);
            drive.OnProgressCompleted += (s, p) => completed = true;

            drive.Start();
            // A failed drive raises no event to wait on, so the test sleeps a second before
            // checking that nothing ran on.
            Thread.Sleep(1000);

            Assert.False(laterRan);
            Assert.False(completed);
        }
    }
}
