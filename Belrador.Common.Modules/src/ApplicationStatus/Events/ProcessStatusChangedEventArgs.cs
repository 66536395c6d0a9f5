using System;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    /// <summary>
    /// The whole status of one process at the moment part of it changes: Value is the status
    /// text, PropertyName names the part that changed (Status, Error or Elapsed; null when all
    /// were cleared).
    /// </summary>
    public class ProcessStatusChangedEventArgs : ProcessChangedEventArgs<string>
    {
        public ProcessStatusChangedEventArgs() : base() { }

        public ProcessStatusChangedEventArgs(string status, string error, TimeSpan elapsed, string processName, string processGroup, string propertyName)
            : base(status, processName, processGroup, propertyName)
        {
            Error = error;
            Elapsed = elapsed;
        }

        public TimeSpan Elapsed { get; }

        public string Error { get; }
    }
}
