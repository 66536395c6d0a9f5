using Belrador.SL2.Models.Base;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    /// <summary>
    /// The 7032D pressure inputs, named as their Unicard 7 components.
    /// </summary>
    public interface I7032DPressureSensors
    {
        /// <summary>
        /// Canister pressure, psia.
        /// </summary>
        ICalibration<double> P1 { get; }

        /// <summary>
        /// The front-panel button, read as a pressure.
        /// </summary>
        ICalibration<double> P2 { get; }
    }
}
