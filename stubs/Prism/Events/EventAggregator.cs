// Stand-in for Prism (Prism.Events.EventAggregator): not served by the package registry.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Prism.Events
{
    /// <summary>
    /// Creates each event type once, on first request, and keeps it. The synchronization context
    /// current when the aggregator is built (the UI thread's, when built there) is what
    /// ThreadOption.UIThread subscribers are posted to.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        /*FIELDS*****************************************************************************/
        private readonly Dictionary<Type, EventBase> _Events = new Dictionary<Type, EventBase>();

        private readonly SynchronizationContext _SynchronizationContext = SynchronizationContext.Current;

        /*METHODS****************************************************************************/
        /// <summary>
        /// Returns the single instance of the event type, creating it if needed. Thread-safe.
        /// </summary>
        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_Events)
            {
                if (!_Events.TryGetValue(typeof(TEventType), out EventBase existing))
                {
                    existing = new TEventType { SynchronizationContext = _SynchronizationContext };
                    _Events.Add(typeof(TEventType), existing);
                }
                return (TEventType)existing;
            }
        }
    }
}
