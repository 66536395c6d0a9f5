using Belrador.SLX.Events.Handlers;

namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// Notifies the DataReceived event of a board controller.
    /// </summary>
    public interface INotifyDataReceived
    {
        event DataReceivedEventHandler DataReceived;
    }
}
