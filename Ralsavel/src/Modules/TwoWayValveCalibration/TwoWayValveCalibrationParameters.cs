using Belrador.Common.Modules.Process;
using Ralsavel.Infrastructure.Models.Steps.Base;
using Ralsavel.Modules.Configuration;

namespace Ralsavel.Modules.TwoWayValveCalibration
{
    /// <summary>
    /// Data shared between the process and the calibration step for one run.
    /// </summary>
    internal class TwoWayValveCalibrationParameters : ParametersBase
    {
        internal TwoWayValveCalibrationParameters(ConfigurationModel configuration, IProcessStatusPublisher processStatusPublisher) : base(configuration, processStatusPublisher) { }
        
        internal RotaryValveCalibrationViewModel RotaryValveCalibrationViewModel { get; set; }

        internal ITwoWayValveCalibrationUserParameters UserParameters { get; set; }

        /// <summary>
        /// Set only by the step, once the average error is within tolerance.
        /// </summary>
        internal bool Success { get; set; }

        /// <summary>This will skip the calibrate portion, and just write the user set steps per full revolution and backlash offsets.</summary>
        internal bool SetUserParametersOnly { get; set; }

    }
}
