// Stand-in for Prism (Prism.Events.ThreadOption): not served by the package registry.
namespace Prism.Events
{
    /// <summary>
    /// The thread a subscriber's action runs on when its event is published.
    /// </summary>
    public enum ThreadOption
    {
        /// <summary>Synchronously, on the publisher's thread, inside Publish.</summary>
        PublisherThread,
        /// <summary>Posted to the synchronization context captured when the aggregator was built; the publisher's thread when there is none.</summary>
        UIThread,
        /// <summary>On a thread-pool thread.</summary>
        BackgroundThread
    }
}
