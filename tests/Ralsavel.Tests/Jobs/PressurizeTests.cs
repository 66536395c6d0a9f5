using System.Diagnostics;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Ralsavel.Infrastructure.Enums;
using Xunit;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// The pressurize panel: the front-panel buttons read on P2, the canister pressure on P1
    /// (10 psia per volt in the board file). S02_Pressurize stabilises 10 s three times, so the
    /// fill takes about 30 s.
    /// </summary>
    [Collection("Paths")]
    public class PressurizeTests
    {
        private const double FLUSH_MINUTES = 0.03;

        [Fact]
        public void FlushButton_FlushesForTheFlushTime_PressurizeButton_FillsToTargetRecordingPressures_OverPressureShutsTheValveWithAnError()
        {
            using var rig = new JobsFixture();
            rig.Core.ConfigurationViewModel.FlushTime = FLUSH_MINUTES;
            var board = rig.Board;
            var valves = rig.Instrument.Valves;
            SetPsia(board, p1: 15, p2: 25);
            rig.MoveStream(E7032Positions.Stream8);
            var panel = rig.Display.PressurizeViewModel;
            panel.ContainerType = ContainerTypes.Glass;
            panel.DilutionType = DilutionTypes.Absolute;
            panel.AbsolutePsia = 30;
            Assert.Equal(30, panel.TargetPsia);

            panel.StartCommand.Execute(panel);
            JobsFixture.Eventually(() => rig.Status.Status == "Press Flush or Pressurize Button to Start" && board.LED(2));

            // Flush button.
            var watch = Stopwatch.StartNew();
            SetPsia(board, p1: 15, p2: 10);
            JobsFixture.Eventually(() => valves.PressurizeValve);
            SetPsia(board, p1: 15, p2: 25);
            JobsFixture.Eventually(() => !valves.PressurizeValve);
            Assert.True(watch.Elapsed.TotalMinutes >= FLUSH_MINUTES, $"closed after {watch.Elapsed}");
            JobsFixture.Eventually(() => rig.Status.Status == "Press Flush or Pressurize Button to Start");

            // Pressurize button: the valve opens after the first stabilisation, the canister fills.
            SetPsia(board, p1: 15, p2: 40);
            JobsFixture.Eventually(() => rig.Status.Status.StartsWith("Stabilizing Pressure"));
            SetPsia(board, p1: 15, p2: 25);
            JobsFixture.Eventually(() => valves.PressurizeValve && board.Solenoid(3), 15);
            Assert.Equal(15, panel.InitialPsia, 3);
            SetPsia(board, p1: 30.05, p2: 25);
            JobsFixture.Eventually(() => !valves.PressurizeValve);
            JobsFixture.Eventually(() => panel.FinalPsia != 0, 25);
            Assert.Equal(30.05, panel.FinalPsia, 3);
            Assert.Equal(15.05, panel.Psid, 3);

            // Over the maximum pressure (45 psia by default); the stream valve waits where the
            // idle after the run sends it.
            JobsFixture.Eventually(() => rig.Status.Status == "Press Flush or Pressurize Button to Start");
            rig.MoveStream(E7032Positions.Position15);
            SetPsia(board, p1: 46, p2: 40);
            JobsFixture.Eventually(() => !rig.Status.IsBusy);
            Assert.Equal("S02_Pressurize) Error: Maximum pressure reached. 45 psia.", rig.Status.Error);
            JobsFixture.Eventually(() => !board.LED(2) && !board.Solenoid(3));
        }

        private static void SetPsia(Unicard.Board.UnicardBoard board, double p1, double p2)
        {
            board.SetAnalogIn(1, p1 / 10);
            board.SetAnalogIn(2, p2 / 10);
        }
    }
}
