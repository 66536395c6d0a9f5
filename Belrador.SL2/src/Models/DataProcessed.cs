using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A board's data-processed status, set after each read cycle.
    /// </summary>
    public class DataProcessed : ComponentBase<bool, DataProcessedEvent, DataProcessedEventArgs>
    {
        public DataProcessed(IEventAggregator eventAggregator, byte boardNumber, string name, string physicalComponentName)
            : base(eventAggregator, boardNumber, name, physicalComponentName)
        {
        }
    }
}
