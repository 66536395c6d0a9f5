using System.Collections.Generic;
using Belrador.Common.Enums;
using Belrador.SLX.Events;
using Xunit;

namespace Ralsavel.Tests.SL2
{
    public class UnicardFrameTests
    {
        [Fact]
        public void FrameExchange_UpdatesEveryKindOfInput_AndSendsEveryKindOfOutput()
        {
            using (var bench = new UnicardBench())
            {
                var controller = bench.Controller;
                bench.Board.CoolingPerFrame = 0;
                bench.Board.SetTemperature(1, 123.4);
                bench.Board.SetAnalogIn(1, 2.5);
                bench.Board.SetAnalogIn(3, 3.1);
                bench.Board.SetAnalogIn(5, 1.5);
                bench.Board.SetGCIn(1, true);
                controller.SetIsVitualComponentsEnabled(true);
                controller.SetIsMPOSBitsEnabled(true);
                controller.GetSolenoid("GCSplitValve").SetValue(true);
                controller.GetTwoPosValve("TwoPositionB").SetValue(true);
                controller.GetLED("IsPressurizingCanister").SetValue(true);
                controller.GetGCOut("GCOut1").SetValue(true);
                controller.GetAnalogOut(true, "Purge").SetValue(true);
                controller.GetMPOSBit("Bit3").SetValue(true);
                controller.GetMultiPositionValve("Selector").SetValue(5);
                controller.SendLinkActive();

                bench.Exchange();

                Assert.True(controller.IsDataReceived);
                Assert.Equal(123.4, controller.GetTemperatureZone("RotaryValve").Value, 6);
                Assert.Equal(25, controller.GetPressureSensor("P1").Value, 6);
                Assert.Equal(3.1, controller.GetVoltageSensor("Stream").Value, 6);
                Assert.Equal(4, controller.GetAnalogIn("Flow").Value, 6);
                Assert.True(controller.GetGCIn("IsGCReadyA").Value);

                Assert.True(bench.Board.Solenoid(10));
                Assert.False(bench.Board.Solenoid(1));
                Assert.True(bench.Board.TwoPosValve(2));
                Assert.True(bench.Board.LED(2));
                Assert.True(bench.Board.GCOut(1));
                Assert.Equal(255, bench.Board.AnalogOut(2));
                Assert.True(bench.Board.MPOSBit(3));
                Assert.Equal(5, bench.Board.MultiPositionValve(1));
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
                bench.Board.SetAnalogIn(1, 1.2);

                bench.Exchange();

                var args = Assert.Single(received);
                Assert.Equal("P1", args.PropertyName);
                Assert.Equal(7, args.BoardNumber);
                Assert.Equal(12, args.Value, 6);
            }
        }

        [Theory]
        [InlineData(ContactType.IsClosedWhenGCIsReady, false, true)]
        [InlineData(ContactType.IsOpenWhenGCIsReady, false, false)]
        [InlineData(ContactType.IsClosedWhenGCIsReady, true, false)]
        public void GCReady_FollowsContactTypeAndInversion(ContactType contactType, bool inverse, bool expectedReadyWhenClosed)
        {
            using (var bench = new UnicardBench())
            {
                bench.Controller.SetGCReadyContactType(contactType);
                bench.Controller.SetInverseGCReady(inverse);
                bench.Board.SetGCIn(1, true);

                bench.Exchange();

                Assert.Equal(expectedReadyWhenClosed, bench.Controller.GetGCIn("IsGCReadyA").Value);
            }
        }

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
                bench.Exchange();
                Assert.True(bench.Controller.IsCommunicating);

                bench.Board.IsAnswering = false;
                for (var miss = 1; miss <= effectiveThreshold; miss++)
                {
                    bench.Exchange();
                    Assert.True(bench.Controller.IsCommunicating, $"miss {miss}");
                }
                bench.Exchange();

                Assert.Equal(isTestMode, bench.Controller.IsCommunicating);
                Assert.Equal(isTestMode ? new[] { true } : new[] { true, false }, reports);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ShutDown_TurnsEveryOutputOff(bool ignoreGCOut1Shutdown)
        {
            using (var bench = new UnicardBench())
            {
                var controller = bench.Controller;
                controller.SetIgnoreGCOut1Shutdown(ignoreGCOut1Shutdown);
                controller.GetTemperatureZone("RotaryValve").Controller.SetSetpoint(200);
                controller.GetTemperatureZone("RotaryValve").Controller.SetHeaterMax(255);
                foreach (var solenoid in controller.GetSolenoids())
                    solenoid.SetValue(true);
                foreach (var name in new[] { "TwoPositionA", "TwoPositionB" })
                    controller.GetTwoPosValve(name).SetValue(true);
                foreach (var name in new[] { "IsSequenceRunning", "IsPressurizingCanister" })
                    controller.GetLED(name).SetValue(true);
                foreach (var name in new[] { "GCOut1", "GCOut2" })
                    controller.GetGCOut(name).SetValue(true);
                controller.GetAnalogOut("Purge").SetValue(200);
                bench.Exchange();
                Assert.True(bench.Board.Heater(1));
                Assert.True(bench.Board.Solenoid(10));

                controller.ShutDown();
                bench.Exchange();

                Assert.False(bench.Board.Heater(1));
                Assert.False(bench.Board.Solenoid(1) || bench.Board.Solenoid(10));
                Assert.False(bench.Board.TwoPosValve(1) || bench.Board.TwoPosValve(2));
                Assert.False(bench.Board.LED(1) || bench.Board.LED(2));
                Assert.Equal(ignoreGCOut1Shutdown, bench.Board.GCOut(1));
                Assert.False(bench.Board.GCOut(2));
                Assert.Equal(0, bench.Board.AnalogOut(2));
            }
        }
    }
}
