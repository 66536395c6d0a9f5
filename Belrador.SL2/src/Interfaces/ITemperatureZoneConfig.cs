namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// Configures a temperature zone's safety check and heater control.
    /// </summary>
    public interface ITemperatureZoneConfig
    {
        /// <summary>
        /// When false the zone never trips, whatever its reading.
        /// </summary>
        bool IsSafetyEnabled { get; set; }

        /// <summary>
        /// When false the power offset correction (PowerController) is not made.
        /// </summary>
        bool IsControllerEnabled { get; set; }
    }
}
