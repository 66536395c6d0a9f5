using System;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.SL2.Models;
using Xunit;
using LoopValvePositions = Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D.Instrument7032D.LoopValvePositions;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// VIEW > DIAGNOSTICS: each panel's commands, pressed with the parameter its toggle sends.
    /// </summary>
    [Collection("Paths")]
    public class DiagnosticsTests
    {
        [Fact]
        public void GCLedsHeatersAndValves_ReachTheBoardFrame_AndSwitchOffAgain()
        {
            using var rig = new JobsFixture();
            var diagnostics = rig.Display.DiagnosticsViewModel;
            var board = rig.Board;
            var commands = new (Action<object> Press, Func<bool> OnBoard)[]
            {
                // Start GC closes the start line whatever the parameter; Clear GC opens it.
                (q => (q is "True" ? diagnostics.GCController.StartGCCommand : diagnostics.GCController.ClearGCCommand).Execute(q), () => board.GCOut(1)),
                (diagnostics.LEDs.IsSequenceRunningToggleCommand.Execute, () => board.LED(1)),
                (diagnostics.LEDs.IsPressurizingCanisterToggleCommand.Execute, () => board.LED(2)),
                (diagnostics.TemperatureZones.RotaryValveToggleCommand.Execute, () => board.Heater(1)),
                (diagnostics.TemperatureZones.TransferLineToggleCommand.Execute, () => board.Heater(2)),
                (diagnostics.Valves.ThreeWayValveToggleCommand.Execute, () => board.Solenoid(1)),
                (diagnostics.Valves.CryoValveToggleCommand.Execute, () => board.Solenoid(2)),
                (diagnostics.Valves.PressurizeValveToggleCommand.Execute, () => board.Solenoid(3)),
                (diagnostics.Valves.BackFlushControlValveToggleCommand.Execute, () => board.Solenoid(4)),
                // The inject gas valve is the cryofocuser heater at full output.
                (diagnostics.Valves.InjectGasValveToggleCommand.Execute, () => board.Heater(4)),
            };

            // The toggles send "True"/"False" as text or a bool.
            foreach (var command in commands)
                command.Press("True");
            JobsFixture.Eventually(() => Array.TrueForAll(commands, q => q.OnBoard()), what: "outputs on");
            Assert.Equal(100d, rig.Instrument.TemperatureZones.RotaryValve.Setpoint);
            Assert.Equal((byte)127, ((TemperatureZone)rig.Instrument.TemperatureZones.TransferLine).HeaterMax);

            foreach (var command in commands)
                command.Press(false);
            JobsFixture.Eventually(() => !Array.Exists(commands, q => q.OnBoard()), what: "outputs off");
        }

        [Fact]
        public void GoToStreamAndLoopPosition_RetryUntilTheValveIsThere()
        {
            using var rig = new JobsFixture();
            var position = rig.Display.DiagnosticsViewModel.Position;

            // The MX loop valve of the default configuration switches at once.
            position.SelectedLoopValvePosition = LoopValvePositions.Position3;
            position.GoToLoopPositionCommand.Execute(null);
            JobsFixture.Eventually(() => position.LoopValveMessage == "Success");
            JobsFixture.Eventually(() => rig.Board.TwoPosValve(2) && !rig.Board.TwoPosValve(1));

            // The stream valve has no controller here: the move goes nowhere until the encoder
            // reads the target port, as when the valve gets there.
            position.E7032Position = E7032Positions.Pos3;
            position.GoToStreamPositionCommand.Execute(null);
            JobsFixture.Eventually(() => position.StreamValveMessage != null);
            Assert.NotEqual("Success", position.StreamValveMessage);
            rig.MoveStream(E7032Positions.Pos3);
            JobsFixture.Eventually(() => position.StreamValveMessage == "Success", 15);
            Assert.Equal(E7032Positions.Pos3, position.E7032Position);
        }
    }
}
