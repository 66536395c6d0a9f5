using Prism.Events;

namespace Belrador.Common.Modules.Process.Events
{
    /// <summary>
    /// Published with the display name of the file a process selected.
    /// </summary>
    public class FileNameChangedEvent : PubSubEvent<FileNameChangedEventArgs> { }
}
