using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// A temperature zone as shown: its reading (Value) and setpoint.
    /// </summary>
    public interface ITemperatureZoneReadOnly<T> : IComponentValue<T>
    {
        T Setpoint { get; }
    }
}
