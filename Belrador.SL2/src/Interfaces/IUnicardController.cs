using System;

namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// A controller of one Unicard board.
    /// </summary>
    public interface IUnicardController : INotifyCommunicationChanged, INotifyDataProcessed, INotifyDataReceived, ICommunication, IDisposable
    {
        byte BoardNumber { get; }

        byte Comport { get; }
    }
}
