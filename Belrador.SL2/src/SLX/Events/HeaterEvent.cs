using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when a temperature zone's setpoint (degC) changes.
    /// </summary>
    public class HeaterEvent : PubSubEvent<HeaterEventArgs>
    {
    }

    public class HeaterEventArgs : ComponentEventArgs<double>
    {
        public HeaterEventArgs()
        {
        }
    }
}
