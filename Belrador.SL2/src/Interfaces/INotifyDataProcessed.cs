using Belrador.SLX.Events.Handlers;

namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// Notifies the DataProcessed event of a board controller.
    /// </summary>
    public interface INotifyDataProcessed
    {
        event DataProcessedEventHandler DataProcessed;
    }
}
