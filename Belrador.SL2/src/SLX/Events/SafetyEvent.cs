using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Published when a temperature zone's safety trip state changes; Value is true while tripped.
    /// </summary>
    public class SafetyEvent : PubSubEvent<SafetyEventArgs>
    {
    }

    public class SafetyEventArgs : ComponentEventArgs<bool>
    {
        public SafetyEventArgs()
        {
        }

        /// <summary>
        /// The warning shown and logged by the subscribers, e.g.
        /// "Safety tripped: TransferLine (Unicard7)".
        /// </summary>
        public override string ToString()
        {
            return $"{(Value ? "Safety tripped" : "Safety cleared")}: {PropertyName} (Unicard{BoardNumber})";
        }
    }
}
