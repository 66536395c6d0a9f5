/*
 * Payload of ProcessStartTimeChangedEvent: Value is the process's start time, or null once it has
 * ended, with name and group.
 */
using System;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    public class ProcessStartTimeChangedEventArgs : ProcessChangedEventArgs<DateTime?>
    {
        public ProcessStartTimeChangedEventArgs() : base() { }

        public ProcessStartTimeChangedEventArgs(DateTime? value, string processName, string processGroup) : base(value, processName, processGroup) { }
    }
}
