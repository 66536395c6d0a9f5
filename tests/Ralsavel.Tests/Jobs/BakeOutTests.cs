/*
 * Runs the Bake Out command through the fixture's left-bar press and checks that it heats the
 * valve plate and transfer line zones. During the bake, both zones hold a setpoint of 100 with
 * heater max 127, and solenoid 5 and heaters 1 and 2 are on. Afterwards they return to the idle
 * setpoints from the temperatures tab with heater max 255, and the status reads "Instrument Idle".
 * The first test lets the bake time run out and times it; the second ends a 30-minute bake with
 * STOP / BAKE OUT.
 */
using System.Diagnostics;
using Belrador.SL2.Models;
using Xunit;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// VIEW > COMMANDS > Bake Out, and STOP / BAKE OUT.
    /// </summary>
    [Collection("Paths")]
    public class BakeOutTests
    {
        /// <summary>
        /// 0.02 minutes is 1.2 s, well inside Eventually's default 10 s deadline.
        /// </summary>
        private const double BAKE_MINUTES = 0.02;

        [Fact]
        public void BakeOut_HoldsValvePlateAndTransferLineAt100ForTheBakeTime_ThenIdles()
        {
            using var rig = new JobsFixture();
            rig.Temperatures.BakeOutTimeOut = BAKE_MINUTES;
            // Idle values 40 and 45 differ from the bake's 100 and from each other, so each zone's
            // return to its own idle setpoint is visible.
            rig.Temperatures.IdleRotaryValvePlate = 40;
            rig.Temperatures.IdleTransferLine = 45;
            var zones = rig.Instrument.TemperatureZones;
            var watch = Stopwatch.StartNew();

            rig.Press("Bake Out");

            JobsFixture.Eventually(() => zones.RotaryValve.Setpoint == 100 && zones.TransferLine.Setpoint == 100);
            Assert.Equal((byte)127, ((TemperatureZone)zones.RotaryValve).HeaterMax);
            Assert.Equal((byte)127, ((TemperatureZone)zones.TransferLine).HeaterMax);
            JobsFixture.Eventually(() => rig.Board.Solenoid(5) && rig.Board.Heater(1) && rig.Board.Heater(2));

            JobsFixture.Eventually(() => zones.RotaryValve.Setpoint == 40);
            // The stopwatch started before the press, so reaching idle sooner than the bake time
            // would fail here.
            Assert.True(watch.Elapsed.TotalMinutes >= BAKE_MINUTES, $"idle after {watch.Elapsed}");
            JobsFixture.Eventually(() => !rig.Status.IsBusy && !rig.Board.Solenoid(5));
            Assert.Equal((45d, (byte)255), (zones.TransferLine.Setpoint, ((TemperatureZone)zones.TransferLine).HeaterMax));
            Assert.Equal((byte)255, ((TemperatureZone)zones.RotaryValve).HeaterMax);
            Assert.Equal("Instrument Idle", rig.Status.Status);
        }

        [Fact]
        public void StopBakeOut_EndsTheBakeEarly_AndIdles()
        {
            using var rig = new JobsFixture();
            // A 30-minute bake cannot time out within the deadline, so only the stop command can
            // bring it to idle.
            rig.Temperatures.BakeOutTimeOut = 30;
            rig.Temperatures.IdleRotaryValvePlate = 40;
            var zones = rig.Instrument.TemperatureZones;
            rig.Press("Bake Out");
            JobsFixture.Eventually(() => zones.RotaryValve.Setpoint == 100 && rig.Board.Solenoid(5));

            rig.Press("STOP", "BAKE OUT");

            JobsFixture.Eventually(() => !rig.Status.IsBusy && zones.RotaryValve.Setpoint == 40 && !rig.Board.Solenoid(5));
            Assert.Equal((byte)255, ((TemperatureZone)zones.RotaryValve).HeaterMax);
            Assert.Equal("Instrument Idle", rig.Status.Status);
        }
    }
}
