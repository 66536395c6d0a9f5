using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// A temperature zone as shown: its reading (Value), setpoint and heater state.
    /// </summary>
    public interface ITemperatureZoneReadOnly<T> : IComponentValue<T>
    {
        T Setpoint { get; }

        byte HeaterMax { get; }

        byte HeaterPower { get; }

        bool IsSafetyTripped { get; }

        string SetpointAlias { get; }

        bool IsSetpointAliasEnabled { get; }
    }
}
