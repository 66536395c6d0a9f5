/*
 * Payload of StatusChangedEvent: Value holds the application-wide status text, which is not tied
 * to any process.
 */
using Belrador.MVVM.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    public class StatusChangedEventArgs : GenericChangedEventArgs<string>
    {
        public StatusChangedEventArgs() : base() { }

        public StatusChangedEventArgs(string value) : base(value) { }
    }
}
