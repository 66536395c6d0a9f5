using Prism.Events;

namespace Belrador.Common.Modules.Process.Events
{
    /// <summary>
    /// Published with the full path of the file a process selected (empty when the pick was cancelled).
    /// </summary>
    public class FileSelectChangedEvent : PubSubEvent<FileSelectChangedEventArgs> { }
}
