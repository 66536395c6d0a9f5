/*
 * Carries a file's display name with the name and group of the process that chose it; FileNamePub
 * builds it.
 */
using Belrador.Common.Modules.ApplicationStatus.Events;

namespace Belrador.Common.Modules.Process.Events
{
    public class FileNameChangedEventArgs : ProcessChangedEventArgs<string>
    {
        public FileNameChangedEventArgs() : base() { }

        public FileNameChangedEventArgs(string value, string processName, string processGroup) : base(value, processName, processGroup) { }
    }
}
