/*
 * Checks frame exchange between TestController and the board. Inputs set on the board must appear
 * as controller readings, and outputs set on the controller must appear on the board. The tests
 * also check that a changed reading publishes its component event, that GC ready follows the
 * contact type, and that communication holds up to a threshold of missed reads. Each test builds
 * its own UnicardBench and drives it with Exchange.
 */
using System.Collections.Generic;
using Belrador.Common.Enums;
using Belrador.SLX.Events;
using Xunit;

namespace Ralsavel.Tests.SL2
{
    public class UnicardFrameTests
    {
        [Fact]
        public void FrameExchange_UpdatesTheInputs_AndSendsTheOutputs()
        {
            using (var bench = new UnicardBench())
            {
                var controller = bench.Controller;
                // With cooling at zero, 123.4 is read back to six places.
                bench.Board.CoolingPerFrame = 0;
                bench.Board.SetTemperature(1, 123.4);
                // Analog 1 is P1 with a gain of 10, so 2.5 V reads as 25; analog 3 is the Stream
                // sensor.
                bench.Board.SetAnalogIn(1, 2.5);
                bench.Board.SetAnalogIn(3, 3.1);
                bench.Board.SetGCIn(1, true);
                controller.GetSolenoid("GCSplitValve").SetValue(true);
                controller.GetTwoPosValve("TwoPositionB").SetValue(true);
                controller.GetLED("IsPressurizingCanister").SetValue(true);
                controller.GetGCOut("GCOut1").SetValue(true);
                // It is sent before the exchange, so it goes out in the first frame.
                controller.SendLinkActive();

                bench.Exchange();

                Assert.True(controller.IsDataReceived);
                Assert.Equal(123.4, controller.GetTemperatureZone("RotaryValve").Value, 6);
                Assert.Equal(25, controller.GetPressureSensor("P1").Value, 6);
                Assert.Equal(3.1, controller.GetVoltageSensor("Stream").Value, 6);
                Assert.True(controller.GetGCIn("IsGCReadyA").Value);

                // GCSplitValve is on channel 10, so solenoid 10 is on while solenoid 1,
                // ThreeWayValve, stays off.
                Assert.True(bench.Board.Solenoid(10));
                Assert.False(bench.Board.Solenoid(1));
                Assert.True(bench.Board.TwoPosValve(2));
                Assert.True(bench.Board.LED(2));
                Assert.True(bench.Board.GCOut(1));
                Assert.True(bench.Board.LinkActive);

                // Link active goes out once per SendLinkActive.
                bench.Exchange();
                Assert.False(bench.Board.LinkActive);
            }
        }

        [Fact]
        public void ReadingChange_PublishesTheComponentEvent()
        {
            using (var bench = new UnicardBench())
            {
                var received = new List<PressureSensorEventArgs>();
                bench.EventAggregator.GetEvent<PressureSensorEvent>().Subscribe(received.Add, true);
                // P1's gain is 10, so 1.2 V is published as 12.
                bench.Board.SetAnalogIn(1, 1.2);

                bench.Exchange();

                // One changed reading gives exactly one event.
                var args = Assert.Single(received);
                Assert.Equal("P1", args.PropertyName);
                Assert.Equal(7, args.BoardNumber);
                Assert.Equal(12, args.Value, 6);
            }
        }

        [Fact]
        public void GCReady_FollowsTheContactType()
        {
            using (var bench = new UnicardBench())
            {
                // With an open-when-ready contact, a true input reads as not ready.
                bench.Controller.SetGCReadyContactType(ContactType.IsOpenWhenGCIsReady);
                bench.Board.SetGCIn(1, true);

                bench.Exchange();

                Assert.False(bench.Controller.GetGCIn("IsGCReadyA").Value);
            }
        }

        /// <summary>
        /// In the rows, a threshold of 0 becomes 2, 5 stays 5 and 250 becomes 100; in test mode
        /// communication is never reported lost.
        /// </summary>
        [Theory]
        [InlineData(false, 0, 2)]
        [InlineData(false, 5, 5)]
        [InlineData(false, 250, 100)]
        [InlineData(true, 0, 2)]
        public void IsCommunicating_HoldsUpToTheThresholdOfMissedReads(bool isTestMode, int threshold, int effectiveThreshold)
        {
            using (var bench = new UnicardBench(isTestMode))
            {
                var reports = new List<bool>();
                bench.EventAggregator.GetEvent<UnicardCommunicationEvent>().Subscribe(e => reports.Add(e.Value), true);
                bench.Controller.SetCommFailCountThreshold(threshold);
                // One answered exchange comes first, so the controller starts out communicating
                // and reports true.
                bench.Exchange();
                Assert.True(bench.Controller.IsCommunicating);

                bench.Board.IsAnswering = false;
                // Up to the effective threshold of missed reads, the controller still counts as
                // communicating.
                for (var miss = 1; miss <= effectiveThreshold; miss++)
                {
                    bench.Exchange();
                    Assert.True(bench.Controller.IsCommunicating, $"miss {miss}");
                }
                // This is one miss past the threshold, where communication is lost and false is
                // published outside test mode.
                bench.Exchange();

                Assert.Equal(isTestMode, bench.Controller.IsCommunicating);
                // Test mode publishes only the first true, while normal mode adds false on loss.
                Assert.Equal(isTestMode ? new[] { true } : new[] { true, false }, reports);
            }
        }
    }
}
