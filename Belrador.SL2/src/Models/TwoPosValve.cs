using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A two-position valve output; it publishes SolenoidEvent, so it shows with the solenoids.
    /// </summary>
    public class TwoPosValve : BoardComponent<bool, SolenoidEvent, SolenoidEventArgs>
    {
        public TwoPosValve(IEventAggregator eventAggregator, byte boardNumber, ComponentDefinition definition)
            : base(eventAggregator, boardNumber, definition)
        {
        }
    }
}
