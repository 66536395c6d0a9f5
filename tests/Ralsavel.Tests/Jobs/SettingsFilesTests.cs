/*
 * Edits the configuration, temperatures, rotary valve calibration and override pages through the
 * fixture's tabs and saves each with its button, then saves a method to a file. New view models
 * then read the default files from disk, and the test compares their values with the edits. The
 * test also checks that loading a method raises a change for all properties and that the port in
 * use is left out of the override file. The finally block restores the override values read at the
 * start, whether or not an assertion fails.
 */
using System.Collections.Generic;
using System.IO;
using Belrador.IMS.Valves;
using Prism.Events;
using Ralsavel.Infrastructure.Directories;
using Ralsavel.Infrastructure.Enums;
using Ralsavel.Modules.Configuration;
using Ralsavel.Modules.Method;
using Ralsavel.Modules.Override;
using Ralsavel.Modules.Temperatures;
using Ralsavel.Modules.TwoWayValveCalibration;
using Xunit;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// The settings pages edited in their tabs and saved with their SETTINGS > FILE commands, and
    /// a method saved under the methods folder; each is read back as the program reads it.
    /// </summary>
    [Collection("Paths")]
    public class SettingsFilesTests
    {
        [Fact]
        public void EditedSettingsAndMethod_AreSavedAndLoadedBack()
        {
            using var rig = new JobsFixture();
            var overrides = (OverrideSettings)rig.Tab(Views.Override);
            // The override tab object is edited in place, so its values are kept here for the
            // finally block.
            var previousLoopComport = overrides.LoopController.Comport;
            var previousSwitch = overrides.E7032.IsOverrideEnabled;
            try
            {
                var configuration = (ConfigurationViewModel)rig.Tab(Views.Configuration);
                configuration.FlushTime = 2.5;
                configuration.HasTedlarBag = true;
                configuration.TwoWayValveType = ValveControllerType.TwoWayTenPort;
                rig.Press("Save Configuration");
                // The temperatures are edited through rig.Temperatures and saved with their own
                // command, the same as the other pages.
                rig.Temperatures.IdleTransferLine = 65;
                rig.Temperatures.BakeOutTimeOut = 0.5;
                rig.Press("Save Temperatures");
                var rotary = ((TwoWayValveCalibrationViewModel)rig.Tab(Views.TwoWayRotaryValveCalibration)).RotaryValveCalibrationViewModel;
                rotary.MovementOffset = 12000;
                rotary.RunCurrent = 50;
                rig.Press("Save Rotary Valve Calibration");
                overrides.LoopController.Comport = 12;
                overrides.LoopController.ComportInUse = 4;
                overrides.E7032.IsOverrideEnabled = true;
                rig.Press("Save Override");
                // "Save Method" asks for the file name in a dialog; a sequence row names the file.
                var method = (MethodViewModel)rig.Tab(Views.Method);
                method.SampleFlushDuration = 0.05;
                method.IsUseCryofocuser = true;
                method.GCTransferLineTemperature = 120;
                // The file name is built from the method page's own DefaultFolder and
                // DefaultExtension.
                var methodFile = Path.Combine(method.DefaultFolder, "Short." + method.DefaultExtension);
                Assert.True(method.SaveToPath(methodFile));
                // Load on the tab brings the saved values back and tells the view to re-read them all.
                var changed = new List<string>();
                method.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
                // SampleFlushDuration is changed to 1 so the load has to bring back 0.05. An empty
                // property name in the recorded changes is the INotifyPropertyChanged signal that
                // every property changed.
                method.SampleFlushDuration = 1;
                Assert.True(method.LoadFromPath(methodFile));
                Assert.Equal(0.05, method.SampleFlushDuration);
                Assert.Contains(string.Empty, changed);

                // New instances read the default files from disk, so the values compared below
                // come from the saved files and not from the edited objects.
                var loadedConfiguration = new ConfigurationViewModel(rig.EventAggregator);
                loadedConfiguration.LoadDefaultFile();
                var loadedTemperatures = new TemperaturesViewModel(rig.EventAggregator);
                loadedTemperatures.LoadDefaultFile();
                var loadedRotary = new RotaryValveCalibrationViewModel();
                loadedRotary.LoadDefaultFile();
                // The override tab is cleared before it reloads, so 12 and true can only come back
                // from the file.
                overrides.LoopController.Comport = 0;
                overrides.E7032.IsOverrideEnabled = false;
                overrides.LoadDefaultFile();
                // The method is built on a clone of the reloaded configuration's model.
                var loadedMethod = new MethodViewModel(loadedConfiguration.ShallowCloneOfUnderLyingModel());
                Assert.True(loadedMethod.LoadFromPath(methodFile));

                Assert.Equal((2.5, true, ValveControllerType.TwoWayTenPort), (loadedConfiguration.FlushTime, loadedConfiguration.HasTedlarBag, loadedConfiguration.TwoWayValveType));
                // 45 is what the reloaded configuration reports for MaximumPressure, which this
                // test never edits.
                Assert.Equal(45.0, loadedConfiguration.MaximumPressure);
                // A ConfigurationModel built from the view model carries the loaded FlushTime.
                Assert.Equal(2.5, new ConfigurationModel(loadedConfiguration).FlushTime);
                Assert.Equal((65d, 0.5), (loadedTemperatures.IdleTransferLine, loadedTemperatures.BakeOutTimeOut));
                Assert.Equal((12000, (byte?)50), (loadedRotary.MovementOffset, loadedRotary.RunCurrent));
                Assert.Equal(((byte)12, true), (overrides.LoopController.Comport, overrides.E7032.IsOverrideEnabled));
                // The port in use is what the controller opened, not a setting: it is not saved.
                Assert.DoesNotContain("ComportInUse", File.ReadAllText(Path.Combine(Paths.Current.Configuration, "Default.7032.Override")));
                Assert.Equal((0.05, true, 120d), (loadedMethod.SampleFlushDuration, loadedMethod.IsUseCryofocuser, loadedMethod.GCTransferLineTemperature));

                // A page edited before any file is loaded is still marked unsaved.
                var freshConfiguration = new ConfigurationViewModel(new EventAggregator());
                freshConfiguration.MaximumPressure = 40;
                Assert.True(freshConfiguration.RequireSave);
                var freshTemperatures = new TemperaturesViewModel(new EventAggregator());
                freshTemperatures.IdleTransferLine = 70;
                Assert.True(freshTemperatures.RequireSave);
            }
            finally
            {
                overrides.LoopController.Comport = previousLoopComport;
                // ComportInUse is reset to 0 rather than restored, since it was never saved.
                overrides.LoopController.ComportInUse = 0;
                overrides.E7032.IsOverrideEnabled = previousSwitch;
            }
        }
    }
}
