using Belrador.MVVM.Events;

namespace Belrador.Common.Modules.ApplicationStatus.Events
{
    /// <summary>
    /// A value published by a process: Filter is the process name, ProcessGroup its group, so
    /// subscribers can pick one process or every process of a group.
    /// </summary>
    public class ProcessChangedEventArgs<T> : GenericChangedEventArgs<T, string>
    {
        public ProcessChangedEventArgs() : base() { }

        /// <summary>
        /// propertyName, when given, names what changed.
        /// </summary>
        public ProcessChangedEventArgs(T value, string processName, string processGroup, string propertyName = null) : base(value, processName, propertyName)
        {
            ProcessGroup = processGroup;
        }

        public string ProcessGroup { get; }
    }
}
