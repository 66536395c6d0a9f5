using System;

namespace Belrador.SLX.Events.Handlers
{
    /// <summary>
    /// Raised when a board's communication state changes; timeStamp is the time of the change.
    /// </summary>
    public delegate void CommunicationChangedEventHandler(object sender, DateTime timeStamp);
}
