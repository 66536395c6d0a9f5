/*
 * Drives the sequence screen's RUN, SKIP and STOP commands on a JobsFixture and checks the rows,
 * the recorded steps, the board outputs and the instrument status that result. SaveMethod writes a
 * method file with short durations, Queue gives a grid row that file and a position, and
 * RecordSteps subscribes to step events and logs each step id as it starts running. Each test
 * saves its methods, queues rows, sets board inputs, presses a command, and then polls with
 * JobsFixture.Eventually until the run has ended. Tests in the "Paths" collection do not run in
 * parallel with each other, so they do not overlap on the shared folders they write to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Common.Modules.StepStatus.Enums;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Ralsavel.Infrastructure.Directories;
using Ralsavel.Modules.Method;
using Ralsavel.Modules.Sequence;
using Xunit;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// SEQUENCE > RUN, and VIEW > SKIP / STOP while it runs: queued rows go through E7032Process
    /// on the board stand-in. Steps tick every 500 ms, so the methods last a few tenths of a second
    /// per step. The stream valve stands at port 15 (Position15 and Position31), and the test turns
    /// it to port 16 while S03 flushes the internal standard, as the valve would.
    /// </summary>
    [Collection("Paths")]
    public class SequenceRunTests
    {
        /// <summary>
        /// Duration for steps a test wants to pass through quickly. SaveMethod sets sample and
        /// injection durations to it and internal standard durations to zero, and a test scales it
        /// (3 * SHORT) where one step should last longer.
        /// </summary>
        private const double SHORT = 0.004;

        /// <summary>
        /// Writes a method file as METHOD > Save does, below Paths.Methods.
        /// </summary>
        private static string SaveMethod(JobsFixture rig, string name, Action<MethodViewModel> edit)
        {
            var method = new MethodViewModel(rig.Core.ConfigurationViewModel);
            method.LoadDefaultFile();
            method.ValvesTemperature = 20;
            method.GCTransferLineTemperature = 21;
            // The expected step lists show that a step whose duration is zero does not start. A
            // method that keeps these zeros goes from "1" straight to "5".
            method.IntStdFlushDuration = method.IntStdTransferDuration = method.SampleFlushDuration = 0;
            method.SampleTransferDuration = method.InjectionDuration = method.InletFlushDuration = SHORT;
            // The edit runs after the defaults, so a test's lambda overrides any of them.
            edit(method);
            var path = Path.Combine(Paths.Current.Methods, name + ".7032.Method");
            // When the save fails, its FileErrorMessage becomes the assertion message.
            Assert.True(method.SaveToPath(path), method.FileErrorMessage);
            return path;
        }

        /// <summary>
        /// Gives the row a method as the method dialog's result is applied (the status follows)
        /// and a position as the grid cell sets it.
        /// </summary>
        private static SequenceItem Queue(SequenceItem row, string methodPath, E7032Positions position)
        {
            // MethodName keeps the full path and ShortMethodName keeps only the file name. With
            // both a method and a position set, the row reads Queued, as the tests assert right
            // after queuing.
            row.MethodName = methodPath;
            row.ShortMethodName = Path.GetFileName(methodPath);
            row.Position = position;
            return row;
        }

        /// <summary>
        /// The E7032 steps ("1" to "8") in the order they start.
        /// </summary>
        private static List<string> RecordSteps(JobsFixture rig, Action<StepChangedEventArgs> onStep = null)
        {
            var steps = new List<string>();
            // Passing true keeps the lambda strongly referenced by Prism's event, so the
            // subscription lasts for the whole run even though no variable holds it.
            rig.EventAggregator.GetEvent<StepChangedEvent>().Subscribe(e =>
            {
                // Only the Running transition of each step is logged, so a step appears once per
                // start, and id "0" is never logged. The lock is there because events arrive from
                // the process thread while the test reads the list.
                if (e.Id != "0" && e.Status == StepStatusTypes.Running)
                    lock (steps) steps.Add(e.Id);
                // The callback sees every event, including id "0" and Finished transitions, and
                // not only the ones that are logged.
                onStep?.Invoke(e);
            }, true);
            return steps;
        }

        [Fact]
        public void Run_TakesTwoQueuedRowsThroughTheirSteps_StartsTheGCAndEndsCompletedAndIdle()
        {
            using var rig = new JobsFixture();
            // The cryofocuser is enabled in the configuration so that the Cryo method's cryofocus
            // step, "2" in the expected order, takes part in the second row.
            rig.Core.ConfigurationViewModel.IsCryofocuserEnabled = true;
            // Full gives every step a nonzero duration, with sample transfer at 3 * 0.004 = 0.012,
            // so its row runs 1, 3, 4, 5, 6, 7, 8.
            var full = SaveMethod(rig, "Full", m => { m.IntStdFlushDuration = m.IntStdTransferDuration = m.SampleFlushDuration = SHORT; m.SampleTransferDuration = 3 * SHORT; });
            // Cryo's transfer line setpoint of 22 differs from Full's 21, so the setpoints
            // recorded per row show which method set them.
            var cryo = SaveMethod(rig, "Cryo", m => { m.IsUseCryofocuser = true; m.FocusingTemperature = 20; m.GCTransferLineTemperature = 22; m.SampleFlushDuration = SHORT; });
            var rows = rig.Core.SequenceViewModel.Collection;
            var first = Queue(rows[0], full, E7032Positions.Position15);
            var second = Queue(rows[1], cryo, E7032Positions.Position31);
            Assert.Equal(SequenceStatus.Queued, first.Status);
            // Each row's own method sets the zones while S01 waits for the GC.
            var setpoints = new List<double>();
            var steps = RecordSteps(rig, e =>
            {
                // The stream moves to 16 when step 3 starts and back to 15 on any other step 3
                // event, including its finish.
                if (e.Id == "3")
                    rig.MoveStream(e.Status == StepStatusTypes.Running ? E7032Positions.Position16 : E7032Positions.Position15);
                // The transfer line setpoint is read when step 1 finishes, once per row.
                if (e.Id == "1" && e.Status == StepStatusTypes.Finished)
                    setpoints.Add(rig.Instrument.TemperatureZones.TransferLine.Setpoint);
            });
            var board = rig.Board;
            // GC input 2 is raised before RUN; the skip test does the same before its run.
            board.SetGCIn(2, true);
            // Channel 4 stays at 40 until the loop below sees the cryo valve open and drops it to
            // board.Ambient.
            board.SetTemperature(4, 40);

            rig.Press("RUN");

            // Outputs are on only during parts of the run, so each flag is OR-ed on every poll and
            // stays true once it has been seen.
            bool sawLed = false, sawGCStart = false, sawBackSide = false, sawCryoValve = false, sawInjectGas = false;
            JobsFixture.Eventually(() =>
            {
                sawLed |= board.LED(1);
                sawGCStart |= board.GCOut(1);
                sawBackSide |= rig.Instrument.Valves.ThreeWayValve;
                sawInjectGas |= rig.Instrument.Valves.InjectGasValve;
                if (rig.Instrument.Valves.CryoValve)
                {
                    sawCryoValve = true;
                    board.SetTemperature(4, board.Ambient);
                }
                // The run counts as over only when the last row has completed and IsRunInProgress
                // has cleared; 40 is passed as the polling limit.
                return second.Status == SequenceStatus.SequenceItemCompleted && !rig.Core.SequenceViewModel.IsRunInProgress;
            }, 40, "the run did not end");

            Assert.Equal(SequenceStatus.SequenceItemCompleted, first.Status);
            // Row one (Full, no cryofocuser) gives 1, 3, 4, 5, 6, 7, 8. Row two (Cryo, internal
            // standard durations zero) drops 3 and 4 and adds 2, giving 1, 2, 5, 6, 7, 8.
            Assert.Equal(new[] { "1", "3", "4", "5", "6", "7", "8", "1", "2", "5", "6", "7", "8" }, steps);
            Assert.Equal(new[] { 21d, 22d }, setpoints);
            Assert.True(sawLed && sawGCStart && sawBackSide && sawCryoValve && sawInjectGas, $"{sawLed} {sawGCStart} {sawBackSide} {sawCryoValve} {sawInjectGas}");
            foreach (var row in new[] { first, second })
            {
                // Each row must have StartTime < InjectTime <= EndTime and no error text.
                Assert.True(row.InjectTime > row.StartTime && row.EndTime >= row.InjectTime, $"{row.StartTime:O} {row.InjectTime:O} {row.EndTime:O}");
                Assert.True(string.IsNullOrEmpty(row.Error), row.Error);
            }
            // IsBusy may clear after the last row completes, so the test waits for it before
            // reading the status text.
            JobsFixture.Eventually(() => !rig.Status.IsBusy);
            Assert.Equal("Instrument Idle", rig.Status.Status);
            // When the run ends, the sample zone goes back to the idle setpoint of -220.
            Assert.Equal(-220d, rig.Instrument.TemperatureZones.Sample.Setpoint);
            // LED 1, GC out 1 and solenoid 1 all have to turn off once the run has ended.
            JobsFixture.Eventually(() => !board.LED(1) && !board.GCOut(1) && !board.Solenoid(1));
        }

        /// <summary>
        /// In the first case the row has a position but no method. In the second it has a method
        /// and position None. Each must stop the run with its own error text.
        /// </summary>
        [Theory]
        [InlineData(false, E7032Positions.Pos3)]
        [InlineData(true, E7032Positions.None)]
        public void Run_StopsAtARowWithoutMethodOrPosition_WithTheRowInError(bool hasMethod, E7032Positions position)
        {
            using var rig = new JobsFixture();
            var method = SaveMethod(rig, "Short", m => { });
            var vm = rig.Core.SequenceViewModel;
            var bad = vm.Collection[0];
            // The position is set and the row selected before branching, so the "Queue" command in
            // the no-method case acts on this row.
            bad.Position = position;
            bad.IsSelected = true;
            if (hasMethod)
                Queue(bad, method, position);
            else
                rig.Press("Queue");
            var next = Queue(vm.Collection[1], method, E7032Positions.Pos4);
            Assert.Equal(SequenceStatus.Queued, bad.Status);
            var steps = RecordSteps(rig);
            var sample = rig.Instrument.TemperatureZones.Sample;
            // The sample setpoint is moved to 90 so that its reset to -220 at the end can be seen.
            sample.Controller.SetSetpoint(90);

            rig.Press("RUN");

            // The bad row ends as SequenceItemCancelled, and the run then ends without going on to
            // the next row, which stays Queued.
            JobsFixture.Eventually(() => bad.Status == SequenceStatus.SequenceItemCancelled && !rig.Status.IsBusy);
            Assert.Equal(hasMethod ? "Position error." : "No method loaded", bad.Error);
            Assert.Equal(SequenceStatus.Queued, next.Status);
            // No step starts, because the run stops before the bad row's method begins.
            Assert.Empty(steps);
            Assert.False(vm.IsRunInProgress);
            JobsFixture.Eventually(() => !rig.Board.LED(1) && sample.Setpoint == -220, what: "idle setpoints");
        }

        [Fact]
        public void SkipEndsOnlyTheCurrentStep_StopCancelsTheRowAndIdlesTheInstrument()
        {
            using var rig = new JobsFixture();
            // A 10-long sample flush holds the row in step "5" until SKIP ends it. A zero transfer
            // keeps step "6" out of the order.
            var method = SaveMethod(rig, "Long", m => { m.SampleFlushDuration = 10; m.SampleTransferDuration = 0; });
            var rows = rig.Core.SequenceViewModel.Collection;
            var skipped = Queue(rows[0], method, E7032Positions.Pos15);
            var stopped = Queue(rows[1], method, E7032Positions.Pos15);
            var waiting = Queue(rows[2], method, E7032Positions.Pos15);
            var steps = RecordSteps(rig);
            rig.Board.SetGCIn(2, true);

            rig.Press("RUN");
            // The test waits until the first row is running its long step "5" before pressing
            // SKIP.
            JobsFixture.Eventually(() => steps.Contains("5") && skipped.Status == SequenceStatus.Running);
            rig.Press("SKIP");
            // After SKIP, the first row goes on through 7 and 8 and completes, and the second row
            // starts and reaches its own step "5".
            JobsFixture.Eventually(() => steps.Count(s => s == "5") == 2 && stopped.Status == SequenceStatus.Running);
            Assert.Equal(SequenceStatus.SequenceItemCompleted, skipped.Status);
            // 1, 5, 7, 8 for the skipped row, then 1, 5 for the second row, which is still held in
            // its long flush.
            Assert.Equal(new[] { "1", "5", "7", "8", "1", "5" }, steps);
            // STOP comes while the second row is in step "5".
            rig.Press("STOP");

            JobsFixture.Eventually(() => stopped.Status == SequenceStatus.SequenceItemCancelled && !rig.Status.IsBusy);
            // The count stays at 6 because no step starts after STOP, and the third row is never
            // started.
            Assert.Equal(6, steps.Count);
            Assert.Equal(SequenceStatus.Queued, waiting.Status);
            Assert.False(rig.Core.SequenceViewModel.IsRunInProgress);
            Assert.Equal("Instrument Idle", rig.Status.Status);
            Assert.Equal(-220d, rig.Instrument.TemperatureZones.Sample.Setpoint);
            // After STOP, LED 1 and solenoid 4 turn off and TwoPosValve(1) reads true.
            JobsFixture.Eventually(() => !rig.Board.LED(1) && !rig.Board.Solenoid(4) && rig.Board.TwoPosValve(1));
        }
    }
}
