using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when showing the setpoint alias is switched on or off.
    /// </summary>
    public class SetpointAliasEnabledEvent : PubSubEvent<SetpointAliasEnabledEventArgs>
    {
    }

    public class SetpointAliasEnabledEventArgs : ComponentEventArgs<bool>
    {
        public SetpointAliasEnabledEventArgs()
        {
        }
    }
}
