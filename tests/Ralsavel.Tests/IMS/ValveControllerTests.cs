/*
 * Exercises the one-way sixteen-port and two-way valve controllers without hardware. Small probe
 * subclasses expose the protected GetStepsToMove, so that step counts can be checked against
 * worked numbers. MoveThenPollForSuccess is driven with chosen encoder voltages and short sleeps,
 * which step it through the attempt count, the wait between moves and the final exception. Both
 * parameter builders use an IMSController with no port.
 */
using Belrador.IMS.Controllers;
using Belrador.IMS.Enums;
using Belrador.IMS.RotaryValvePositions.SixteenPort;
using Belrador.IMS.Valves;
using Belrador.IMS.Valves.Base;
using Belrador.IMS.Valves.Exceptions;
using Belrador.IMS.Valves.SixteenPortValve;
using Belrador.IMS.Valves.TwoWayValves;
using System;
using System.IO;
using Xunit;

namespace Ralsavel.Tests.IMS
{
    /// <summary>
    /// Move arithmetic and the position-reached check of the valve controllers. The controllers
    /// sit on an IMSController with no port, so nothing is sent.
    /// </summary>
    public class ValveControllerTests
    {
        /// <summary>
        /// Every parameter set is given this log directory, which lies under the system temp
        /// folder.
        /// </summary>
        private static readonly string _LogDirectory = Path.Combine(Path.GetTempPath(), "ims-tests") + Path.DirectorySeparatorChar;

        /// <summary>
        /// Reaches the protected step arithmetic of the one-way base.
        /// </summary>
        private sealed class OneWayProbe : OneWayValveControllerBase<SixteenPortValveParametersModel>
        {
            public OneWayProbe(SixteenPortValveParametersModel parameters) : base(parameters) { }

            public long Steps(double target, double current) => GetStepsToMove(target, current);
        }

        /// <summary>
        /// Reaches the protected step arithmetic of the two-way base.
        /// </summary>
        private sealed class TwoWayProbe : TwoWayValveControllerBase
        {
            public TwoWayProbe(TwoWayValveParametersModel parameters) : base(parameters) { }

            public long Steps(double target, double current) => GetStepsToMove(target, current);
        }

        /// <summary>
        /// attemptDelaySecs is the wait allowed after a move. With 0.001 s, a 5 ms sleep ends it;
        /// with 0.2 s, a call made right after a move falls inside it.
        /// </summary>
        private static SixteenPortValveParametersModel StreamParameters(double attemptDelaySecs = 5) =>
            (SixteenPortValveParametersModel)ValveParametersFactory.Create(ValveControllerType.SixteenPort, new IMSController(),
                attemptDelaySecs: attemptDelaySecs, name: "Stream", logDirectory: _LogDirectory);

        /// <summary>
        /// Each target has a band of 0.07 V on either side, e.g. Off runs from 2.43 to 2.57 V
        /// around 2.5 V. The 145875 steps/V used below matches 725000 steps over the 4.97 V cap.
        /// </summary>
        private static TwoWayValveParametersModel LoopParameters() =>
            new TwoWayValveParametersModel("Loop", new IMSController(), _LogDirectory)
            {
                MaxAttemptsCount = 4,
                AttemptDelay = TimeSpan.FromMilliseconds(1),
                StepsPerFullRotation = 725000,
                VoltageCap = 4.97,
                BackLashOffset = 18000,
                TargetUpper = 3.0, UpperFlowVoltage = 2.93, UpperStallVoltage = 3.07,
                TargetOff = 2.5, LowerOffVoltage = 2.43, UpperOffVoltage = 2.57,
                TargetLower = 2.0, LowerStallVoltage = 1.93, LowerFlowVoltage = 2.07
            };

        [Theory]
        [InlineData(4.528, 4.84, 86318)]   // port 1 -> port 2: 276660 steps/V x 0.312 V
        [InlineData(4.84, 0.16, 80231)]    // port 16 -> port 1 wraps through 0 V: 4.97 - 4.84 + 0.16
        public void OneWay_StepsAlwaysTurnForwardAndWrapAtTheVoltageCap(double target, double current, long expected)
        {
            // A fresh probe is built for each row, so no earlier move affects the count. 0.312 V x
            // 276660 = 86317.9, which rounds to 86318, and 0.29 V x 276660 = 80231.4, which rounds
            // to 80231.
            Assert.Equal(expected, new OneWayProbe(StreamParameters()).Steps(target, current));
        }

        [Fact]
        public void OneWay_MoveThenPoll_SucceedsInsideTheWindow_AndThrowsAfterMaxAttempts()
        {
            // The 0.001 s delay is over once each 5 ms sleep ends, so every call below issues a
            // new move instead of waiting.
            var valve = (SixteenPortValveController)ValveControllerFactory.CreateOneWayValveController(StreamParameters(0.001));
            var port2 = DefaultSixteenPortPositions.GetPosition(SixteenPortValvePositions.Two);

            // 4.55 V is within 0.07 V of port 2's 4.528 V target, so the valve counts as arrived
            // at once.
            Assert.True(valve.GetIsAtPosition(port2, 4.55));
            Assert.True(valve.MoveThenPollForSuccess(port2, 4.55));

            // The valve never arrives: four moves are issued, the fifth poll gives up.
            for (var attempt = 0; attempt < 4; attempt++)
            {
                // 4.84 V lies outside port 2's window, so each of these calls moves again and
                // returns false.
                Assert.False(valve.MoveThenPollForSuccess(port2, 4.84));
                System.Threading.Thread.Sleep(5);
            }
            // The exception carries the number of attempts, the voltage last read (in the message)
            // and port 2's target.
            var error = Assert.Throws<RotaryValveException>(() => valve.MoveThenPollForSuccess(port2, 4.84));
            Assert.Equal(4, error.Attempts);
            Assert.Equal("Max Attempts Exceeded. RV:4.84", error.Message);
            Assert.Equal(4.528, error.TargetVoltage, 3);
        }

        [Fact]
        public void TwoWay_AddsBacklashOnlyWhenAMoveLargerThanTheOffsetReverses()
        {
            // 0.5 V x 145875 = 72937.5 steps, which rounds away from zero to 72938.
            var valve = new TwoWayProbe(LoopParameters());

            // 145875 steps/V; no earlier move, so no backlash yet.
            Assert.Equal(-72938, valve.Steps(2.5, 2.0));

            // Off -> Upper: a negative move is sent, which sets the last direction.
            Assert.False(valve.MoveThenPollForSuccess(TwoWayValvePositions.UpperVoltage, 2.5));
            // After this, GetStepsToMove by itself leaves the last direction alone; otherwise the
            // positive counts just below would make the final negative move a reversal.
            valve.Reset();

            Assert.Equal(72938 + 18000, valve.Steps(2.0, 2.5));    // reversed and larger than the offset
            // 0.1 V gives 14587.5, rounded to 14588; that is below the 18000 offset, so no
            // backlash is added.
            Assert.Equal(14588, valve.Steps(2.5, 2.6));            // reversed but within the offset
            Assert.Equal(-72938, valve.Steps(3.0, 2.5));           // same direction
        }

        [Theory]
        [InlineData(3.0, TwoWayValvePositions.UpperVoltage)]
        [InlineData(3.4, TwoWayValvePositions.UpperVoltage)]      // past the upper stall
        [InlineData(2.45, TwoWayValvePositions.Off)]
        [InlineData(2.0, TwoWayValvePositions.LowerVoltage)]
        [InlineData(1.5, TwoWayValvePositions.LowerVoltage)]      // past the lower stall
        [InlineData(2.7, TwoWayValvePositions.Unknown)]           // between the upper and off bands
        public void TwoWay_ClassifiesTheVoltageIntoBands(double voltage, TwoWayValvePositions expected)
        {
            // 2.7 V falls in the gap between the Off band's 2.57 V and the Upper band's 2.93 V,
            // and GetIsAtPosition still answers true for Unknown at that voltage.
            var valve = new TwoWayEightPortValveController(LoopParameters());

            Assert.Equal(expected, valve.GetPosition(voltage));
            Assert.True(valve.GetIsAtPosition(expected, voltage));
        }

        [Fact]
        public void TwoWay_MoveThenPoll_SucceedsInTheTargetBand()
        {
            var valve = new TwoWayTenPortValveController(LoopParameters());

            // At 2.5 V the valve is already in the Off band, so it succeeds at once; asking for
            // the lower band at the same voltage returns false.
            Assert.True(valve.MoveThenPollForSuccess(TwoWayValvePositions.Off, 2.5));
            Assert.False(valve.MoveThenPollForSuccess(TwoWayValvePositions.LowerVoltage, 2.5));
            valve.Reset();
            // No target voltage: nothing to move, reported as reached.
            Assert.True(valve.MoveThenPollForSuccess(TwoWayValvePositions.Unknown, 2.5));
        }

        [Fact]
        public void OneWay_MoveThenPoll_WaitsOutAndAcceptsTheLastAllowedMove()
        {
            var valve = (SixteenPortValveController)ValveControllerFactory.CreateOneWayValveController(StreamParameters(0.2));
            var port2 = DefaultSixteenPortPositions.GetPosition(SixteenPortValvePositions.Two);

            for (var attempt = 0; attempt < 4; attempt++)
            {
                // Each pass issues a move and then polls at once inside the 0.2 s delay; the 250
                // ms sleep lets the delay run out before the next move.
                Assert.False(valve.MoveThenPollForSuccess(port2, 4.84));
                // A poll while the move runs waits, after the fourth move as well.
                Assert.False(valve.MoveThenPollForSuccess(port2, 4.84));
                System.Threading.Thread.Sleep(250);
            }
            // After the fourth move, a reading inside the band returns true rather than throwing,
            // so the last allowed move still counts.
            Assert.True(valve.MoveThenPollForSuccess(port2, 4.55));
        }

        [Fact]
        public void TwoWay_MoveThenPoll_AcceptsTheLastAllowedMove()
        {
            var valve = new TwoWayTenPortValveController(LoopParameters());

            for (var attempt = 0; attempt < 4; attempt++)
            {
                // With the 1 ms AttemptDelay, every call moves again; these four misses use up
                // MaxAttemptsCount.
                Assert.False(valve.MoveThenPollForSuccess(TwoWayValvePositions.Off, 2.0));
                System.Threading.Thread.Sleep(5);
            }
            // The next call sees 2.5 V inside the Off band and succeeds instead of exceeding the
            // attempts.
            Assert.True(valve.MoveThenPollForSuccess(TwoWayValvePositions.Off, 2.5));
        }

        [Fact]
        public void TwoWay_UnsetBacklashOffsetTakesTheDefault()
        {
            var parameters = LoopParameters();
            // An offset of 0 counts as unset; the assert below shows that the default is the same
            // 18000 steps.
            parameters.BackLashOffset = 0;
            var valve = new TwoWayProbe(parameters);

            Assert.False(valve.MoveThenPollForSuccess(TwoWayValvePositions.UpperVoltage, 2.5));
            valve.Reset();

            Assert.Equal(72938 + 18000, valve.Steps(2.0, 2.5));
        }
    }
}
