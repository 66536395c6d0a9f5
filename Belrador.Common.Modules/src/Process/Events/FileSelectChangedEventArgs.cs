/*
 * Carries a selected file's full path with the name and group of the process that chose it;
 * FileSelectedPub builds it.
 */
using Belrador.Common.Modules.ApplicationStatus.Events;

namespace Belrador.Common.Modules.Process.Events
{
    public class FileSelectChangedEventArgs : ProcessChangedEventArgs<string>
    {
        public FileSelectChangedEventArgs() : base() { }

        public FileSelectChangedEventArgs(string value, string processName, string processGroup) : base(value, processName, processGroup) { }
    }
}
