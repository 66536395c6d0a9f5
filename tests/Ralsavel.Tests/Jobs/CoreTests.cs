using System;
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.SL2.Models;
using Xunit;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// The core's background tick, as the status bar shows it, and the shut-down to idle.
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
            // A tick from before the busy may reach the board in the next frame; none after it.
            rig.WaitFrames(2);
            rig.WaitFrames(4, () => !board.LinkActive, "link active while busy");

            busy.SetValue(false);
            Assert.False(rig.Status.IsBusy);
            JobsFixture.Eventually(() => board.LinkActive, what: "link active once idle again");
            Assert.True(rig.Status.UpTime > upTime);
        }

        [Fact]
        public void ShutDown_SetsOutputsLedsAndSetpointsToIdle()
        {
            using var rig = new JobsFixture();
            JobsFixture.Eventually(() => rig.Status.Status == "Instrument Idle" && !rig.Status.IsBusy, what: "start-up idle");
            var instrument = rig.Instrument;
            var sample = instrument.TemperatureZones.Sample;
            instrument.Valves.CryoValve = true;
            instrument.LEDs.IsSequenceRunning = true;
            sample.Controller.SetSetpoint(90);
            sample.Controller.SetHeaterMax(255);
            var board = rig.Board;
            JobsFixture.Eventually(() => board.Solenoid(2) && board.LED(1) && board.Heater(3));

            // As InstrumentViewModel.CleanUp does when the program closes.
            rig.Core.IdleSetpoints();

            JobsFixture.Eventually(() => !board.Solenoid(2) && !board.LED(1) && !board.Heater(3));
            Assert.Equal((-220d, (byte)0), (sample.Setpoint, ((TemperatureZone)sample).HeaterMax));
            JobsFixture.Eventually(() => rig.Status.Status == "Instrument Idle" && !rig.Status.IsBusy);
        }
    }
}
