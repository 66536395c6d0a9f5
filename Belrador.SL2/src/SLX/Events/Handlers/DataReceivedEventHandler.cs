using System;

namespace Belrador.SLX.Events.Handlers
{
    /// <summary>
    /// Raised when a complete frame was received from the board; timeStamp is the time of the read.
    /// </summary>
    public delegate void DataReceivedEventHandler(object sender, DateTime timeStamp);
}
