/*
 * Holds a board's communication status as a boolean component tied to UnicardCommunicationEvent.
 * It adds no members of its own.
 */
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A board's communication status (true while it communicates).
    /// </summary>
    public class UnicardCommunication : ComponentBase<bool, UnicardCommunicationEvent, UnicardCommunicationEventArgs>
    {
        /// <summary>
        /// It takes its names directly instead of from a ComponentDefinition, so it has no board
        /// channel.
        /// </summary>
        public UnicardCommunication(IEventAggregator eventAggregator, byte boardNumber, string name, string physicalComponentName)
            : base(eventAggregator, boardNumber, name, physicalComponentName)
        {
        }
    }
}
