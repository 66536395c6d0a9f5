namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// Configures a voltage sensor.
    /// </summary>
    public interface IVoltageSensorConfig : IAnalogInConfig
    {
    }
}
