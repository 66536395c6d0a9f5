/*
 * Payload of ApplicationUpTimeChangedEvent; Value holds the time elapsed since the application
 * started, as a TimeSpan.
 */
using Belrador.MVVM.Events;
using System;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    public class ApplicationUpTimeChangedEventArgs : GenericChangedEventArgs<TimeSpan>
    {
        public ApplicationUpTimeChangedEventArgs() : base() { }

        public ApplicationUpTimeChangedEventArgs(TimeSpan value) : base(value) { }
    }
}
