/*
 * Tests the 7032D instrument, built through its parameter and instrument factories, against a
 * Unicard board object for board 7 on its own comport. The constructor writes the board file into
 * a temp folder and creates the board. Create builds the instrument from that folder. The tests
 * set board inputs and wait, through Eventually, for the instrument's board cycle to carry
 * readings in and outputs out. Dispose releases the instrument, then the board, then the folder.
 */
using System;
using System.IO;
using System.Threading;
using Belrador.Common.Enums;
using Belrador.IMS.Valves;
using Belrador.Instruments.AutoSamplers.Rotary.Configuration;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D;
using Belrador.SL2.Models;
using Prism.Events;
using Ralsavel.Tests.Jobs;
using Unicard.Board;
using Xunit;
using LoopValvePositions = Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D.Instrument7032D.LoopValvePositions;

namespace Ralsavel.Tests.Rotary
{
    /// <summary>
    /// The 7032D built by its factories on the Unicard 7 stand-in; the instrument's own 400 ms
    /// board cycle carries the frames both ways. The IMS valve controllers have no port.
    /// </summary>
    public class Instrument7032DTests : IDisposable
    {
        /// <summary>
        /// The channels match the tests' board calls: TransferLine is temperature channel 2, Stream
        /// and Loop are analog inputs 3 and 4, and ThreeWayValve is solenoid 1.
        /// </summary>
        private const string BoardXml = @"<Board>
  <TemperatureZone Name=""RotaryValve"" Channel=""1"" /><TemperatureZone Name=""TransferLine"" Channel=""2"" />
  <TemperatureZone Name=""Sample"" Channel=""3"" /><TemperatureZone Name=""Cryofocuser"" Channel=""4"" />
  <Solenoid Name=""ThreeWayValve"" Channel=""1"" /><Solenoid Name=""CryoValve"" Channel=""2"" />
  <Solenoid Name=""PressurizeValve"" Channel=""3"" /><Solenoid Name=""BackFlushControlValve"" Channel=""4"" />
  <Solenoid Name=""GCSplitValve"" Channel=""5"" />
  <TwoPosValve Name=""TwoPositionA"" Channel=""1"" /><TwoPosValve Name=""TwoPositionB"" Channel=""2"" />
  <PressureSensor Name=""P1"" Channel=""1"" Gain=""10"" /><PressureSensor Name=""P2"" Channel=""2"" Gain=""10"" />
  <VoltageSensor Name=""Stream"" Channel=""3"" /><VoltageSensor Name=""Loop"" Channel=""4"" />
  <GCIn Name=""IsGCReadyA"" Channel=""1"" /><GCIn Name=""IsGCReadyB"" Channel=""2"" />
  <GCOut Name=""GCOut1"" Channel=""1"" /><GCOut Name=""GCOut2"" Channel=""2"" />
  <LED Name=""IsSequenceRunning"" Channel=""1"" /><LED Name=""IsPressurizingCanister"" Channel=""2"" />
</Board>";

        /// <summary>
        /// This counter starts at 200, apart from UnicardBench's counter at 100, and Interlocked
        /// keeps instances created in parallel from taking the same value.
        /// </summary>
        private static int _NextComport = 200;
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "rotary-" + Guid.NewGuid().ToString("N"));
        private readonly UnicardBoard _Board;
        private Instrument7032D _Instrument;

        public Instrument7032DTests()
        {
            Directory.CreateDirectory(_Folder);
            // The board file is written before any instrument is created from this folder.
            File.WriteAllText(Path.Combine(_Folder, "Unicard7.xml"), BoardXml);
            _Board = new UnicardBoard(7, (byte)Interlocked.Increment(ref _NextComport));
        }

        public void Dispose()
        {
            // The instrument exists only if Create ran, hence the null check, and it is disposed
            // before the board it talks to.
            _Instrument?.Dispose();
            _Board.Dispose();
            Directory.Delete(_Folder, true);
        }

        private Instrument7032D Create(ValveControllerType loopValve = ValveControllerType.TenPort)
        {
            // The comport handed to the configuration item is the counter's current value.
            var item = new ConfigurationItem(RotaryInletTypes.FiveTwoZero, false, (byte)_NextComport, 0, 0);
            var parameters = RotaryInstrumentParametersFactory.Create(new EventAggregator(), item, _Folder, _Folder, 7,
                loopValve, GCType.Ice, _Folder + Path.DirectorySeparatorChar, 60);
            // The instrument is kept in the field so that Dispose can release it.
            return _Instrument = (Instrument7032D)RotaryInstrumentFactory.Create(parameters, isPrimary: false);
        }

        /// <summary>
        /// Waits for a few board cycles to bring the condition about.
        /// </summary>
        private static void Eventually(Func<bool> condition, double seconds = 5) => JobsFixture.Eventually(condition, seconds);

        [Fact]
        public void Zone_HeatsToItsSetpointAndStopsCallingForHeat()
        {
            var zone = Create().TemperatureZones.TransferLine;
            // Channel 2 is the TransferLine zone in BoardXml, and it starts 10 degrees under the
            // setpoint of 50.
            _Board.SetTemperature(2, 40);

            zone.Controller.SetHeaterMax(255);
            zone.Controller.SetSetpoint(50);
            // Both the controller and the board must report heating; the default 5 seconds spans
            // several 400 ms cycles.
            Eventually(() => zone.Controller.IsHeating() && _Board.Heater(2));

            // Heating must stop near the setpoint, and the 48 check lets the zone stop up to 2
            // degrees under 50.
            Eventually(() => !zone.Controller.IsHeating() && !_Board.Heater(2), 15);
            Assert.True(zone.Value >= 48, $"zone at {zone.Value}");

            // Turned off, the heater stays off and the zone cools.
            zone.Controller.TurnOffHeater(0);
            // HeaterPower reads 0 right after TurnOffHeater, with no cycle in between.
            Assert.Equal(0, ((TemperatureZone)zone).HeaterPower);
            Eventually(() => zone.Value < 48 && !_Board.Heater(2), 15);
        }

        [Fact]
        public void LoopPosition_DecodesFromTheEncoderVoltage_AndAMoveToItSucceedsAtOnce()
        {
            var instrument = Create(ValveControllerType.HighFlow8Port);

            // Half a port (0.31 V) under mid-scale.
            _Board.SetAnalogIn(4, 2.174);
            // The voltage has to arrive through a board cycle before any position can be decoded
            // from it.
            Eventually(() => Math.Abs(instrument.VoltageSensors.Loop.Value - 2.174) < 0.001);

            // With the high-flow 8-port valve, 2.174 V decodes to POSITION_3.
            Assert.Equal(LoopValvePositions.POSITION_3, instrument.GetLoopValvePosition());
            // A move to where the valve is succeeds at once; any other sends a move and waits.
            Assert.True(instrument.SetTwoWayPositionAndGetSuccess(LoopValvePositions.POSITION_3));
            instrument.ResetRotaryValveCounters();
            // After the counters are reset, a move to POSITION_1 is not complete when the call
            // returns, so it returns false.
            Assert.False(instrument.SetTwoWayPositionAndGetSuccess(LoopValvePositions.POSITION_1));
        }

        [Fact]
        public void StreamMove_SetsTheThreeWayValveToThePositionsSide()
        {
            var instrument = Create();
            _Board.SetAnalogIn(3, 4.528);
            Eventually(() => Math.Abs(instrument.VoltageSensors.Stream.Value - 4.528) < 0.001);

            // 18 is port 2 on the back side: the valve is already there, only the side changes.
            Assert.True(instrument.SetStreamPositionAndGetSuccess(E7032Positions.Pos18));
            // Solenoid 1 is ThreeWayValve in BoardXml, and it turns on once a cycle sends the back
            // side.
            Eventually(() => _Board.Solenoid(1));

            // Position15 is a front-side port that the valve is not at, so the call returns false
            // and leaves the three-way valve off.
            Assert.False(instrument.SetStreamPositionAndGetSuccess(E7032Positions.Position15));
            Assert.False(instrument.Valves.ThreeWayValve);
            // None names no port, and the move rejects it with ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => instrument.SetStreamPositionAndGetSuccess(E7032Positions.None));
        }
    }
}
