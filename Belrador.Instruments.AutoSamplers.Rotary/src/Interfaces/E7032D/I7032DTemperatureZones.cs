using Belrador.SL2.Interfaces;

namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    /// <summary>
    /// The 7032D heated zones; each property name is the zone's component name on Unicard 7.
    /// </summary>
    public interface I7032DTemperatureZones
    {
        ITemperatureZone<double> RotaryValve { get; }

        ITemperatureZone<double> TransferLine { get; }

        /// <summary>
        /// The mini-can heater.
        /// </summary>
        ITemperatureZone<double> Sample { get; }

        ITemperatureZone<double> Cryofocuser { get; }
    }
}
