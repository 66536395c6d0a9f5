using Prism.Events;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// Base of non-bindable classes that publish or subscribe through an event aggregator; the
    /// aggregator may be null, in which case nothing is sent or received.
    /// </summary>
    public abstract class EventAggregatorBase
    {
        protected EventAggregatorBase(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
        }

        protected IEventAggregator EventAggregator { get; }
    }
}
