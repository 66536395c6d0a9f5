using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when the alias shown in place of a zone's setpoint changes.
    /// </summary>
    public class SetpointAliasEvent : PubSubEvent<SetpointAliasEventArgs>
    {
    }

    public class SetpointAliasEventArgs : ComponentEventArgs<string>
    {
        public SetpointAliasEventArgs()
        {
        }
    }
}
