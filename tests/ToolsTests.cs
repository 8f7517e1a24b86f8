/*
 * Runs Tools.StartCountDown in real time: one countdown runs to its end, and another is cancelled
 * as soon as it starts.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BQuiz.ToolsLibrary;
using Xunit;

namespace BQuiz.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void CountDownReportsEverySecondAndTimesOutAtZero()
        {
            var secondsLeft = new List<int>();
            var timedOut = new ManualResetEventSlim();

            Tools.StartCountDown(TimeSpan.FromSeconds(2), x => secondsLeft.Add(x), () => timedOut.Set());

            Assert.True(timedOut.Wait(TimeSpan.FromSeconds(5)));
            // A two-second countdown reports 2, then 1, then 0 just before timeOut; the
            // five-second wait leaves room for delays.
            Assert.Equal(new[] { 2, 1, 0 }, secondsLeft);
        }

        [Fact]
        public void CancelledCountDownStopsWithoutTimingOut()
        {
            var secondsLeft = new List<int>();
            var timedOut = false;

            var tokenSource = Tools.StartCountDown(TimeSpan.FromSeconds(1), x => secondsLeft.Add(x), () => timedOut = true);
            // The worker may still report 1, but cancelling ends its wait at once. Sleeping two
            // seconds outlasts the one-second countdown, so a timeout would have shown by then.
            tokenSource.Cancel();
            Thread.Sleep(2000);

            Assert.False(timedOut);
            Assert.DoesNotContain(0, secondsLeft);
        }
    }
}
