/*
 * Payload of IsContinueEnabledChangedEvent: Value tells whether the named process's Continue
 * command may run, with its group.
 */
namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    public class IsContinueEnabledChangedEventArgs : ProcessChangedEventArgs<bool>
    {
        public IsContinueEnabledChangedEventArgs() : base() { }

        public IsContinueEnabledChangedEventArgs(bool value, string processName, string processGroup) : base(value, processName, processGroup) { }
    }
}
