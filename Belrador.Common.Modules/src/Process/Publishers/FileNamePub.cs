/*
 * Binds an event aggregator to one process name and group, so callers publish a file's display
 * name with a single SetValue call that creates new event args each time.
 */
using Belrador.Common.Modules.Process.Events;
using Prism.Events;

namespace Belrador.Common.Modules.Process.Publishers
{
    /// <summary>
    /// Publishes a FileNameChangedEvent with the process name and group given here.
    /// </summary>
    public sealed class FileNamePub
    {
        private readonly IEventAggregator _EventAggregator;

        private readonly string _ProcessGroup;

        private readonly string _ProcessName;

        public FileNamePub(IEventAggregator eventAggregator, string processName, string processGroup)
        {
            _EventAggregator = eventAggregator;
            _ProcessName = processName;
            _ProcessGroup = processGroup;
        }

        public void SetValue(string value)
        {
            // With no event aggregator the call does nothing, since the null-conditional skips
            // both GetEvent and Publish.
            _EventAggregator?.GetEvent<FileNameChangedEvent>().Publish(new FileNameChangedEventArgs(value, _ProcessName, _ProcessGroup));
        }
    }
}
