namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// Drives a zone's heater. Setting the same setpoint or heater maximum again changes nothing,
    /// so callers may send them on every tick.
    /// </summary>
    public interface ITemperatureZoneController
    {
        /// <summary>
        /// The temperature (degC) to control to; 0 (the default) or below means off.
        /// </summary>
        void SetSetpoint(double setpoint);

        /// <summary>
        /// The cap on the heater power (0-255); 0 keeps the heater off.
        /// </summary>
        void SetHeaterMax(byte heaterMax);

        /// <summary>
        /// Turns the heater off (heater maximum 0) and sets the given setpoint.
        /// </summary>
        void TurnOffHeater(double setpoint);

        /// <summary>
        /// True while the heater is on and the zone is still below its setpoint.
        /// </summary>
        bool IsHeating();
    }
}
