/*
 * Models a solenoid output. Each host frame carries its Value, inverted while the board inverts
 * solenoids.
 */
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A solenoid output; publishes SolenoidEvent.
    /// </summary>
    public class Solenoid : BoardComponent<bool, SolenoidEvent, SolenoidEventArgs>
    {
        /// <summary>
        /// Channels above 8 go into the second solenoid byte.
        /// </summary>
        public Solenoid(IEventAggregator eventAggregator, byte boardNumber, ComponentDefinition definition)
            : base(eventAggregator, boardNumber, definition)
        {
        }
    }
}
