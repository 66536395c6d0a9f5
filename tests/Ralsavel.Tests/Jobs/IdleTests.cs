/*
 * Forces valves, LEDs, the GC start line, the loop valve and three heater zones out of idle
 * through the instrument model, then presses Set to Idle State. It checks each board output and
 * zone setpoint afterwards. The valve plate and transfer line go to the idle values set on the
 * temperatures tab, and the sample zone goes to -220 with heater max 0.
 */
using Belrador.SL2.Models;
using Xunit;
using LoopValvePositions = Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D.Instrument7032D.LoopValvePositions;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// VIEW > COMMANDS > Set to Idle State.
    /// </summary>
    [Collection("Paths")]
    public class IdleTests
    {
        [Fact]
        public void SetToIdleState_PutsEveryOutputLedSetpointAndTheGCLineAtItsIdleValue()
        {
            using var rig = new JobsFixture();
            // 60 and 70 differ from the 150 forced below, so the later checks show the setpoints
            // came from the tab.
            rig.Temperatures.IdleRotaryValvePlate = 60;
            rig.Temperatures.IdleTransferLine = 70;
            var instrument = rig.Instrument;
            var zones = instrument.TemperatureZones;
            // Everything out of idle, as a process leaves it.
            instrument.Valves.ThreeWayValve = instrument.Valves.CryoValve = instrument.Valves.PressurizeValve = true;
            instrument.Valves.BackFlushControlValve = instrument.Valves.GCSplitValve = true;
            instrument.LEDs.IsSequenceRunning = instrument.LEDs.IsPressurizingCanister = true;
            instrument.GCController.StartGC();
            // Position3 switches the two-position valve to output 2; idle must move it back to
            // output 1.
            instrument.Instrument7032D.SetTwoWayPositionAndGetSuccess(LoopValvePositions.Position3);
            zones.Sample.Controller.SetSetpoint(90);
            zones.Sample.Controller.SetHeaterMax(255);
            zones.RotaryValve.Controller.SetSetpoint(150);
            // A heater max of 127 here makes the 255 checked afterwards evidence that idle reset
            // it.
            zones.TransferLine.Controller.SetHeaterMax(127);
            var board = rig.Board;
            // Waiting for the board frame first ensures the off states seen later come from the
            // idle command, not from outputs not yet sent.
            JobsFixture.Eventually(() => board.Solenoid(1) && board.Solenoid(5) && board.LED(1) && board.LED(2) && board.GCOut(1) && board.TwoPosValve(2) && board.Heater(3));

            rig.Press("Set to Idle State");

            JobsFixture.Eventually(() => !board.Solenoid(1) && !board.Solenoid(2) && !board.Solenoid(3) && !board.Solenoid(4) && !board.Solenoid(5)
                && !board.LED(1) && !board.LED(2) && !board.GCOut(1) && board.TwoPosValve(1) && !board.TwoPosValve(2) && !board.Heater(3));
            Assert.Equal((60d, (byte)255), (zones.RotaryValve.Setpoint, ((TemperatureZone)zones.RotaryValve).HeaterMax));
            Assert.Equal((70d, (byte)255), (zones.TransferLine.Setpoint, ((TemperatureZone)zones.TransferLine).HeaterMax));
            Assert.Equal((-220d, (byte)0), (zones.Sample.Setpoint, ((TemperatureZone)zones.Sample).HeaterMax));
            // The status is read only once the busy flag clears.
            JobsFixture.Eventually(() => !rig.Status.IsBusy);
            Assert.Equal("Instrument Idle", rig.Status.Status);
        }
    }
}
