/*
 * Payload of IsBusyChangedEvent: Value is true while the named process is busy, with its group.
 */
namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    public class IsBusyChangedEventArgs : ProcessChangedEventArgs<bool>
    {
        public IsBusyChangedEventArgs() : base() { }

        public IsBusyChangedEventArgs(bool value, string processName, string processGroup) : base(value, processName, processGroup) { }
    }
}
