using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// A board's data-received status (true when the last read brought a frame).
    /// </summary>
    public class DataReceived : ComponentBase<bool, DataReceivedEvent, DataReceivedEventArgs>
    {
        public DataReceived(IEventAggregator eventAggregator, byte boardNumber, string name, string physicalComponentName)
            : base(eventAggregator, boardNumber, name, physicalComponentName)
        {
        }
    }
}
