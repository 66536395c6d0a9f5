/*
 * Checks that the calibration gain and zero setpoints take effect only after Apply, and that Save
 * Calibration writes them to Unicard7.Calibration, which a second fixture picks up when it starts.
 * The file is deleted in finally, so other tests start without it.
 */
using System;
using System.IO;
using Ralsavel.Infrastructure.Directories;
using Ralsavel.Infrastructure.Enums;
using Ralsavel.Modules.UnicardCalibration;
using Xunit;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// SETTINGS > CALIBRATION: the gain and zero setpoints of the zones and pressure sensors.
    /// </summary>
    [Collection("Paths")]
    public class UnicardCalibrationTests
    {
        private static UnicardCalibrationViewModel Calibration(JobsFixture rig) => (UnicardCalibrationViewModel)rig.Tab(Views.UnicardCalibration);

        [Fact]
        public void Apply_UsesTheEditedGainsAndZeros_AndSave_WritesThemForTheNextStart()
        {
            var file = Path.Combine(Paths.Current.Calibration, "Unicard7.Calibration");
            try
            {
                using (var rig = new JobsFixture())
                {
                    var calibration = Calibration(rig);
                    rig.Board.SetAnalogIn(1, 2);
                    // Analog input 1 at 2, with the default gain 10 and zero 0, gives P1 = 2 * 10
                    // + 0 = 20.
                    JobsFixture.Eventually(() => Math.Abs(calibration.P1.Value - 20) < 0.001);
                    Assert.Equal((10d, 0d), (calibration.P1.GainSetpoint, calibration.P1.ZeroSetpoint));

                    calibration.P1.GainSetpoint = 12;
                    calibration.P1.ZeroSetpoint = 1;
                    calibration.RotaryValve.ZeroSetpoint = 5;
                    // Editing the setpoints does not change the gain in use until Apply runs.
                    Assert.Equal(10d, calibration.P1.Gain.Value);

                    calibration.ApplyUnicardCalibrationCommand.Execute(null);

                    // After Apply, P1 = 2 * 12 + 1 = 25.
                    JobsFixture.Eventually(() => Math.Abs(calibration.P1.Value - 25) < 0.001);
                    // The rotary valve value follows board temperature 1 plus the new zero of 5,
                    // within a tolerance of 0.11.
                    JobsFixture.Eventually(() => Math.Abs(calibration.RotaryValve.Value - (rig.Board.GetTemperature(1) + 5)) < 0.11);
                    // Apply alone does not write the file; only Save Calibration does.
                    Assert.False(File.Exists(file));
                    rig.Press("Save Calibration");
                    Assert.True(File.Exists(file));
                }

                // A new fixture starts from the saved file, so the edited setpoints and the
                // reading of 25 come back without Apply.
                using (var rig = new JobsFixture())
                {
                    var calibration = Calibration(rig);

                    Assert.Equal((12d, 1d), (calibration.P1.GainSetpoint, calibration.P1.ZeroSetpoint));
                    Assert.Equal(5d, calibration.RotaryValve.ZeroSetpoint);
                    rig.Board.SetAnalogIn(1, 2);
                    JobsFixture.Eventually(() => Math.Abs(calibration.P1.Value - 25) < 0.001);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
