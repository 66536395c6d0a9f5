using System;

namespace Belrador.SLX.Events.Handlers
{
    /// <summary>
    /// Raised after each read cycle has processed the board's input; timeStamp is the time of the cycle.
    /// </summary>
    public delegate void DataProcessedEventHandler(object sender, DateTime timeStamp);
}
