using System;
using System.Diagnostics;
using System.Threading;
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Xunit;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// The core's background tick and VIEW > COMMANDS > Clear Error, as the status bar shows them.
    /// </summary>
    [Collection("Paths")]
    public class CoreTests
    {
        [Fact]
        public void KeepAlive_SendsLinkActiveOnlyWhileNoProcessIsBusy_AndTheStatusBarShowsBusyAndUpTime()
        {
            using var rig = new JobsFixture();
            var board = rig.Board;
            JobsFixture.Eventually(() => board.LinkActive, what: "link active while idle");
            JobsFixture.Eventually(() => rig.Status.UpTime > TimeSpan.Zero);
            var upTime = rig.Status.UpTime;
            Assert.True(rig.Status.IsCommunicating);
            Assert.False(rig.Status.IsBusy);

            // A process announces itself busy as ProcessBase does.
            var busy = new IsBusyPublisher(rig.EventAggregator, "Sequence", "Ralsavel");
            busy.SetValue(true);
            Assert.True(rig.Status.IsBusy);
            Thread.Sleep(1000);
            var watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < 1.5)
            {
                Assert.False(board.LinkActive, "link active while busy");
                Thread.Sleep(20);
            }

            busy.SetValue(false);
            Assert.False(rig.Status.IsBusy);
            JobsFixture.Eventually(() => board.LinkActive, what: "link active once idle again");
            Assert.True(rig.Status.UpTime > upTime);
        }

        [Fact]
        public void ClearError_ClearsTheErrorTheStatusBarShows()
        {
            using var rig = new JobsFixture();
            // The rotary valve zone past its safety limit makes the next step fail.
            rig.Board.SetTemperature(1, 450);
            JobsFixture.Eventually(() => rig.Core.SafetyTrippedSubscriber.IsSafetyTripped);
            rig.Press("Set to Idle State");
            JobsFixture.Eventually(() => rig.Status.Error == "0) Error: Heater safety tripped, aborting...");
            JobsFixture.Eventually(() => !rig.Status.IsBusy);
            Assert.Equal("Error. Unable to set to idle state.", rig.Status.Status);

            rig.Press("Clear Error");

            Assert.Equal(string.Empty, rig.Status.Error);
            Assert.Equal("Error. Unable to set to idle state.", rig.Status.Status);
        }
    }
}
