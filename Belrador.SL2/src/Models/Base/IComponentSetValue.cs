namespace Belrador.SL2.Models.Base
{
    /// <summary>
    /// A component value the host sets (an output, a setpoint or a calibration value).
    /// </summary>
    public interface IComponentSetValue<T> : IComponentValue<T>
    {
        /// <summary>
        /// Sets the value; returns true when it changed (and was published).
        /// </summary>
        bool SetValue(T value);
    }
}
