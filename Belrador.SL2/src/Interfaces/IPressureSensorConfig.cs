namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// Configures a pressure sensor.
    /// </summary>
    public interface IPressureSensorConfig : IAnalogInConfig
    {
    }
}
