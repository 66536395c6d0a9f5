namespace Belrador.SL2.Models.Base
{
    /// <summary>
    /// A calibrated reading: Value = board reading x Gain + Zero. The setpoints are editable copies
    /// of Gain and Zero that take effect only when applied.
    /// </summary>
    public interface ICalibration<T> : IComponentValue<T>
    {
        IComponentSetValue<double> Gain { get; }

        IComponentSetValue<double> Zero { get; }

        IComponentSetValue<string> DisplayName { get; }

        double GainSetpoint { get; set; }

        double ZeroSetpoint { get; set; }

        /// <summary>
        /// Copies the live Gain and Zero into the setpoints.
        /// </summary>
        void LoadCalibrationSetpoints();

        /// <summary>
        /// Makes the setpoints the live Gain and Zero (not saved until the board's calibration is saved).
        /// </summary>
        void ApplyCalibrationSetpoints();
    }
}
