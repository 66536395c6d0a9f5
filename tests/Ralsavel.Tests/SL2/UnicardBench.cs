/*
 * Builds the SL2 test setup: a temp calibration folder holding the board file, a board object for
 * board 7 on a fresh comport, and a TestController given the same board number, comport and
 * folder. Tests set board inputs or controller outputs, call Exchange to run write-then-read
 * cycles, and then check both sides. Dispose releases the controller, then the board, then deletes
 * the folder.
 */
using System;
using System.IO;
using System.Threading;
using Belrador.Common.Enums;
using Belrador.SL2.Controllers;
using Belrador.SL2.Interfaces;
using Prism.Events;
using Unicard.Board;

namespace Ralsavel.Tests.SL2
{
    /// <summary>
    /// Board 7 built from a board file in a calibration folder, its controller, and the board
    /// stand-in attached in place of the controller's comport.
    /// </summary>
    internal sealed class UnicardBench : IDisposable
    {
        /// <summary>
        /// The 400 safety limits are what the safety test exceeds with 450, and GCSplitValve on
        /// channel 10 lets a frame test tell solenoid 10 apart from solenoid 1.
        /// </summary>
        internal const string BoardXml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<Board>
  <TemperatureZone Name=""RotaryValve"" Channel=""1"" SafetyLimit=""400"" />
  <TemperatureZone Name=""Sample"" Channel=""3"" SafetyLimit=""400"" />
  <Solenoid Name=""ThreeWayValve"" Channel=""1"" />
  <Solenoid Name=""GCSplitValve"" Channel=""10"" />
  <TwoPosValve Name=""TwoPositionA"" Channel=""1"" />
  <TwoPosValve Name=""TwoPositionB"" Channel=""2"" />
  <PressureSensor Name=""P1"" Channel=""1"" Gain=""10"" />
  <VoltageSensor Name=""Stream"" Channel=""3"" />
  <GCIn Name=""IsGCReadyA"" Channel=""1"" />
  <GCOut Name=""GCOut1"" Channel=""1"" />
  <LED Name=""IsSequenceRunning"" Channel=""1"" />
  <LED Name=""IsPressurizingCanister"" Channel=""2"" />
</Board>";

        /// <summary>
        /// This counter is shared by all benches, and Interlocked gives each bench its own comport
        /// even when tests run in parallel.
        /// </summary>
        private static int _NextComport = 100;

        public UnicardBench(bool isTestMode = false)
        {
            CalibrationPath = Path.Combine(Path.GetTempPath(), "sl2-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(CalibrationPath);
            // The board file is written before the controller is constructed with this calibration
            // path.
            File.WriteAllText(Path.Combine(CalibrationPath, "Unicard7.xml"), BoardXml);
            var comport = (byte)Interlocked.Increment(ref _NextComport);
            // The board and the controller take the same board number and comport, which pairs
            // them.
            Board = new UnicardBoard(7, comport);
            Controller = new TestController(new Parameters
            {
                EventAggregator = EventAggregator,
                BoardNumber = 7,
                Comport = comport,
                LogDirectory = CalibrationPath + Path.DirectorySeparatorChar,
                IsTestMode = isTestMode,
                CalibrationPath = CalibrationPath,
            });
        }

        public string CalibrationPath { get; }

        public IEventAggregator EventAggregator { get; } = new EventAggregator();

        public UnicardBoard Board { get; }

        public TestController Controller { get; }

        /// <summary>
        /// Runs whole cycles: the host frame out, the board's answer in.
        /// </summary>
        public void Exchange(int cycles = 1)
        {
            for (var i = 0; i < cycles; i++)
            {
                // Write comes before Read, so outputs set before Exchange reach the board in the
                // same cycle that reads its reply.
                Controller.Write();
                Controller.Read();
            }
        }

        public void Dispose()
        {
            // The controller is disposed before the board, and both before the folder is deleted.
            Controller.Dispose();
            Board.Dispose();
            Directory.Delete(CalibrationPath, true);
        }

        /// <summary>
        /// A plain settable implementation of the parameters interface, filled by the object
        /// initializer in the constructor.
        /// </summary>
        private sealed class Parameters : IUnicardControllerParameters
        {
            public IEventAggregator EventAggregator { get; set; }
            public byte BoardNumber { get; set; }
            public byte Comport { get; set; }
            public string LogDirectory { get; set; }
            public bool IsTestMode { get; set; }
            public string CalibrationPath { get; set; }
        }
    }

    /// <summary>
    /// Opens the controller's protected settings to the tests.
    /// </summary>
    internal sealed class TestController : UnicardController
    {
        public TestController(IUnicardControllerParameters parameters)
            : base(parameters)
        {
        }

        /// <summary>
        /// The new keyword hides the protected base method behind a public one that only calls it,
        /// and the line below does the same.
        /// </summary>
        public new void SetCommFailCountThreshold(int value) => base.SetCommFailCountThreshold(value);

        public new void SetGCReadyContactType(ContactType value) => base.SetGCReadyContactType(value);

        /// <summary>
        /// Returns the zone's configuration so that tests can change settings such as
        /// IsSafetyEnabled.
        /// </summary>
        public ITemperatureZoneConfig Configure(string zoneName) => ConfigureTemperatureZone(zoneName);
    }
}
