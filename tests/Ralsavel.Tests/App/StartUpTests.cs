/*
 * Runs the start-up steps that need no WPF against the temp folder that the "Paths" collection
 * uses as the current directory. The first test checks that CreateDirectories and InstallUnicards
 * put every program folder below that root. It also checks that they write a Unicard7.xml whose
 * component lists read back through XmlSerializer in a fixed order. The second test seeds an
 * edited board file and saves a temperature, then builds Instrument, Core and navigation. It
 * checks that the edit and the saved value reach them while nothing reports communication.
 */
using Belrador.IMS.Valves;
using Belrador.SL2.Models;
using Prism.Events;
using Ralsavel.Infrastructure.Directories;
using Ralsavel.Models;
using Ralsavel.Models.Instruments;
using Ralsavel.Modules.Configuration;
using Ralsavel.Modules.Temperatures;
using Ralsavel.Modules.TwoWayValveCalibration;
using Ralsavel.Navigation;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;

namespace Ralsavel.Tests.App
{
    /// <summary>
    /// The parts of InstrumentViewModel.Initialize that run without WPF, in its order, with no
    /// board attached.
    /// </summary>
    [Collection("Paths")]
    public class StartUpTests
    {
        /// <summary>
        /// One fixture is shared by every test of the Paths collection, so files written by one
        /// test are still there for the next unless they are deleted.
        /// </summary>
        private readonly TempRootFixture _Root;

        /// <summary>
        /// xUnit passes in the collection fixture, which has already made the current directory a
        /// fresh temp folder.
        /// </summary>
        public StartUpTests(TempRootFixture root)
        {
            _Root = root;
        }

        private static string BoardFile => Path.Combine(Paths.Current.Calibration, "Unicard7.xml");

        [Fact]
        public void StartUp_CreatesTheFolders_AndInstallsTheUnicard7BoardDefinitionWithTheComponentsThe7032DUses()
        {
            Paths.Current.CreateDirectories();
            // Deleting first makes InstallUnicards write the file itself rather than find one left
            // behind by the other test.
            File.Delete(BoardFile);

            Files.Current.InstallUnicards();

            foreach (var folder in new[] { Paths.Current.Configuration, Paths.Current.Calibration, Paths.Current.Methods, Paths.Current.Sequences, Paths.Current.Logs })
            {
                // GetFullPath resolves a folder given relative to the current directory, so this
                // passes only when the folder really lies under the temp root.
                Assert.StartsWith(_Root.Root, Path.GetFullPath(folder));
                Assert.True(Directory.Exists(folder), folder);
            }

            BoardDefinition board;
            using (var reader = File.OpenText(BoardFile))
                board = (BoardDefinition)new XmlSerializer(typeof(BoardDefinition)).Deserialize(reader);

            // Assert.Equal on two sequences compares them element by element, so these asserts
            // also check the order of the components in the file.
            Assert.Equal(new[] { "RotaryValve", "TransferLine", "Sample", "Cryofocuser" }, board.TemperatureZones.Select(c => c.Name));
            Assert.Equal(new[] { "ThreeWayValve", "CryoValve", "PressurizeValve", "BackFlushControlValve", "GCSplitValve" }, board.Solenoids.Select(c => c.Name));
            Assert.Equal(new[] { "TwoPositionA", "TwoPositionB" }, board.TwoPosValves.Select(c => c.Name));
            Assert.Equal(new[] { "P1", "P2" }, board.PressureSensors.Select(c => c.Name));
            Assert.Equal(new[] { "Stream", "Loop" }, board.VoltageSensors.Select(c => c.Name));
            Assert.Equal(new[] { "IsGCReadyA", "IsGCReadyB" }, board.GCIns.Select(c => c.Name));
            Assert.Equal(new[] { "GCOut1", "GCOut2" }, board.GCOuts.Select(c => c.Name));
            Assert.Equal(new[] { "IsSequenceRunning", "IsPressurizingCanister" }, board.LEDs.Select(c => c.Name));
        }

        [Fact]
        public void StartUp_BuildsInstrumentCoreAndNavigationUnconnected_WithTheBoardReadFromTheInstalledFile_AndTheSavedTemperaturesReachTheCore()
        {
            Paths.Current.CreateDirectories();
            // Clearing the saved 7032 configuration and every calibration file makes the loads
            // below fall back to their defaults.
            foreach (var file in Directory.GetFiles(Paths.Current.Configuration, "Default.7032.*").Concat(Directory.GetFiles(Paths.Current.Calibration)))
                File.Delete(file);
            // The board file is written before InstallUnicards with one display name changed;
            // seeing "Valve Plate" at the end shows that an existing file is kept and read rather
            // than replaced.
            File.WriteAllText(BoardFile, Properties.Resources.Unicard7.Replace("DisplayName=\"Rotary Valve\"", "DisplayName=\"Valve Plate\""));
            Files.Current.InstallUnicards();
            var eventAggregator = new EventAggregator();
            var temperatures = new TemperaturesViewModel(eventAggregator);
            temperatures.LoadDefaultFile();
            // Saving a value other than the default gives Core something it can only have got from
            // the saved file.
            temperatures.IdleRotaryValvePlate = 77;
            Assert.True(temperatures.SaveToDefaultFile());
            var configuration = new ConfigurationViewModel(eventAggregator);
            configuration.LoadDefaultFile();
            var calibration = new RotaryValveCalibrationViewModel();
            calibration.LoadDefaultFile();
            // No saved files: the defaults.
            Assert.Equal((45.0, ValveControllerType.MX), (configuration.MaximumPressure, configuration.TwoWayValveType));
            Assert.Equal((725000, 10000, (byte?)60), (calibration.StepsPerRotation, calibration.MovementOffset, calibration.RunCurrent));

            var instrument = new Instrument(eventAggregator, configuration);
            using (var core = new Core(eventAggregator, instrument, configuration, calibration))
            {
                new NavigationBuilder(eventAggregator, instrument, core).Build();

                // No board is attached, so neither the instrument nor the core reports
                // communication.
                Assert.False(instrument.IsCommunicating);
                Assert.False(core.IsCommunicating);
                Assert.Equal("Valve Plate", instrument.TemperatureZones.RotaryValve.DisplayName.Value);
                // P1 still has the display name from the unedited part of the resource.
                Assert.Equal("Canister Pressure", instrument.PressureSensors.P1.DisplayName.Value);
                Assert.Equal(77, core.Temperatures.IdleRotaryValvePlate);
            }
        }
    }
}
