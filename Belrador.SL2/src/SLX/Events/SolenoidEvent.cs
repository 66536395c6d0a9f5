using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when a solenoid or two-position valve output changes.
    /// </summary>
    public class SolenoidEvent : PubSubEvent<SolenoidEventArgs>
    {
    }

    public class SolenoidEventArgs : ComponentEventArgs<bool>
    {
        public SolenoidEventArgs()
        {
        }
    }
}
