using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Belrador.Common.Modules.StepStatus.Enums;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.IMS.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.SLX.Events;
using Prism.Events;
using Xunit;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// The backflush panel. The test plays the stream valve: when a step starts it turns the
    /// valve to the next position the run is expected to flush (a step aimed elsewhere fails its
    /// move), and to Position15 for the idle after the run. Each opening of the backflush valve
    /// records where the stream and three-way valves stood and how long it stayed open. Steps
    /// tick every 500 ms; the front and back run goes through all 21 positions, a single inlet
    /// set is aborted after its first two.
    /// </summary>
    [Collection("Paths")]
    public class BackflushTests
    {
        private const double FLUSH_MINUTES = 0.02;

        private sealed class Flush
        {
            internal SixteenPortValvePositions Port;
            internal bool IsBack;
            internal Stopwatch Open;
        }

        /// <summary>
        /// Wires the valve player and the recorder to the run's events. Once a position flushes
        /// (its move is done) the valve already heads for the next one.
        /// </summary>
        private static List<Flush> PlayValves(JobsFixture rig, IEnumerable<E7032Positions> expected)
        {
            var positions = new Queue<E7032Positions>(expected);
            var flushes = new List<Flush>();
            rig.EventAggregator.GetEvent<StepChangedEvent>().Subscribe(e =>
            {
                if (e.Status != StepStatusTypes.Running) return;
                if (e.Id == "0") rig.MoveStream(E7032Positions.Position15);
                else if ((e.Id.StartsWith("S02") || e.Id.StartsWith("S03")) && positions.Count > 0) rig.MoveStream(positions.Dequeue());
            }, ThreadOption.PublisherThread, true);
            rig.EventAggregator.GetEvent<SolenoidEvent>().Subscribe(e =>
            {
                if (e.PropertyName != "BackFlushControlValve") return;
                if (!e.Value)
                {
                    flushes.LastOrDefault()?.Open.Stop();
                    return;
                }
                flushes.Add(new Flush { Port = rig.Instrument.StreamSelectValvePosition, IsBack = rig.Instrument.Valves.ThreeWayValve, Open = Stopwatch.StartNew() });
                rig.MoveStream(positions.Count > 0 ? positions.Peek() : E7032Positions.Position15, isWaiting: false);
            }, ThreadOption.PublisherThread, true);
            return flushes;
        }

        public static IEnumerable<object[]> InletSets()
        {
            var front = Enumerable.Range(1, 12).Select(q => (E7032Positions)q);
            var back = Enumerable.Range(17, 9).Select(q => (E7032Positions)q);
            // The estimate takes the start-up configuration (0.5 min a position) plus 0.19 min a move.
            yield return new object[] { true, false, "8 min 16 sec", front.ToArray() };
            yield return new object[] { false, true, "6 min 12 sec", back.ToArray() };
            yield return new object[] { true, true, "14 min 29 sec", front.SelectMany(q => (int)q <= 9 ? new[] { q, q + 16 } : new[] { q }).ToArray() };
        }

        [Theory]
        [MemberData(nameof(InletSets))]
        public void Backflush_FlushesThePositionsOfTheChosenInletSetsInOrderForTheFlushTime_ThenIdles(bool isFront, bool isBack, string estimate, E7032Positions[] expected)
        {
            using var rig = new JobsFixture();
            rig.Core.ConfigurationViewModel.BackflushFlushTimePerPosition = FLUSH_MINUTES;
            var flushes = PlayValves(rig, expected);
            var panel = rig.Display.BackflushViewModel;
            panel.IsBackflushFrontPositions = isFront;
            panel.IsBackflushBackPositions = isBack;
            Assert.Equal(estimate, panel.TimeRemaining);

            panel.StartCommand.Execute(panel);

            var count = isFront && isBack ? expected.Length : 2;
            JobsFixture.Eventually(() => rig.Status.IsBusy);
            JobsFixture.Eventually(() => flushes.Count >= count && !flushes[count - 1].Open.IsRunning, 120);
            if (count < expected.Length)
                panel.AbortCommand.Execute(null);
            JobsFixture.Eventually(() => !rig.Status.IsBusy);
            var flushed = flushes.Take(count).ToList();
            // Front inlets (1-16) flush with the three-way valve to the front, back ones to the back,
            // port by port upwards.
            Assert.Equal(expected.Take(count).Select(q => (int)q > 16), flushed.Select(q => q.IsBack));
            Assert.Equal(flushed.Select(q => q.Port).OrderBy(q => q), flushed.Select(q => q.Port));
            Assert.All(flushed, q => Assert.True(q.Open.Elapsed.TotalMinutes >= FLUSH_MINUTES, $"open {q.Open.Elapsed}"));
            Assert.True(string.IsNullOrEmpty(rig.Status.Error), rig.Status.Error);
            Assert.Equal("Instrument Idle", rig.Status.Status);
            Assert.False(rig.Instrument.Valves.BackFlushControlValve || rig.Instrument.Valves.ThreeWayValve);
        }

        [Fact]
        public void Backflush_RefusesWithoutAnInletSetOrWithoutAFlushTime()
        {
            using var rig = new JobsFixture();
            var panel = rig.Display.BackflushViewModel;
            panel.StartCommand.Execute(panel);
            JobsFixture.Eventually(() => rig.Status.Status == "Method Invalid - Please select inlets to backflush" && !rig.Status.IsBusy);

            rig.Core.ConfigurationViewModel.BackflushFlushTimePerPosition = 0;
            panel.IsBackflushBackPositions = true;
            panel.StartCommand.Execute(panel);

            JobsFixture.Eventually(() => rig.Status.Status == "Configuration Invalid - Flush time per position must be greater than 0" && !rig.Status.IsBusy);
        }

        [Fact]
        public void WithATedlarBag_TheRunWaitsForNext_AndAbortStopsTheRunIdle()
        {
            using var rig = new JobsFixture();
            rig.Core.ConfigurationViewModel.BackflushFlushTimePerPosition = 1;
            rig.Core.ConfigurationViewModel.HasTedlarBag = true;
            var flushes = PlayValves(rig, new[] { E7032Positions.OneA });
            var panel = rig.Display.BackflushViewModel;
            panel.IsBackflushFrontPositions = true;
            panel.StartCommand.Execute(panel);
            JobsFixture.Eventually(() => rig.Status.Status == "Please cap off backflush gas port - hit next to continue");
            rig.WaitFrames(3, () => flushes.Count == 0, "flushed before Next");

            panel.SkipCommand.Execute(null);

            JobsFixture.Eventually(() => flushes.Count == 1 && rig.Board.Solenoid(4));
            panel.AbortCommand.Execute(null);
            JobsFixture.Eventually(() => !rig.Status.IsBusy);
            Assert.Single(flushes);
            Assert.Equal("Instrument Idle", rig.Status.Status);
            JobsFixture.Eventually(() => !rig.Board.Solenoid(4));
        }
    }
}
