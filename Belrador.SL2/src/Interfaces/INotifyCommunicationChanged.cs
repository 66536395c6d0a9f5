using Belrador.SLX.Events.Handlers;

namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// Notifies the CommunicationChanged event of a board controller.
    /// </summary>
    public interface INotifyCommunicationChanged
    {
        event CommunicationChangedEventHandler CommunicationChanged;
    }
}
