using Prism.Events;
using Prism.Mvvm;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// Bindable base of models that publish or subscribe through an event aggregator; the
    /// aggregator may be null, in which case nothing is sent or received.
    /// </summary>
    public abstract class EventAggregatorBindableBase : BindableBase
    {
        protected EventAggregatorBindableBase(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
        }

        protected IEventAggregator EventAggregator { get; }
    }
}
