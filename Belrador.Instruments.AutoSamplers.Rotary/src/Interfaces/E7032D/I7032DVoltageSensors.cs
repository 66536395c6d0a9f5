using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    /// <summary>
    /// Encoder voltages (0 to 5 V) of the two rotary valves, named as their Unicard 7 components.
    /// </summary>
    public interface I7032DVoltageSensors
    {
        /// <summary>
        /// The 16-port stream select valve.
        /// </summary>
        ICalibration<double> Stream { get; }

        /// <summary>
        /// The two-way loop valve.
        /// </summary>
        ICalibration<double> Loop { get; }
    }
}
