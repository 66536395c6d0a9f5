using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// A calibrated temperature zone whose heater is driven through its Controller.
    /// </summary>
    public interface ITemperatureZone<T> : ITemperatureZoneReadOnly<T>, ICalibration<T>
    {
        /// <summary>
        /// Sets the zone's setpoint and heater maximum; null on a view-side mirror of a zone.
        /// </summary>
        ITemperatureZoneController Controller { get; }
    }
}
