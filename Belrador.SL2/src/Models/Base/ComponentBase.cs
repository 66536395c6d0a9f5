using Belrador.SL2.Models.Base.Interfaces;
using Belrador.SLX.Events.Base;
using Prism.Events;
using Prism.Mvvm;

namespace Belrador.SL2.Models.Base
{
    /// <summary>
    /// The shared implementation of the board and status components: a named value that raises
    /// PropertyChanged("Value") and publishes TEvent (PropertyName = component name, with the board
    /// number) when it changes or is refreshed. Publishing can be switched off; without an event
    /// aggregator nothing is published.
    /// </summary>
    public class ComponentBase<T, TEvent, TEventArgs> : BindableBase, IComponentSetValue<T>, IPhysicalComponent
        where TEvent : PubSubEvent<TEventArgs>, new()
        where TEventArgs : ComponentEventArgs<T>, new()
    {
        private T _Value;
        private bool _CanPublishEvents = true;

        public ComponentBase(IEventAggregator eventAggregator, byte boardNumber, string name, string physicalComponentName)
        {
            EventAggregator = eventAggregator;
            BoardNumber = boardNumber;
            Name = name;
            PhysicalComponentName = physicalComponentName;
        }

        public byte BoardNumber { get; }

        public string Name { get; }

        public string PhysicalComponentName { get; }

        public T Value => _Value;

        protected IEventAggregator EventAggregator { get; }

        /// <summary>
        /// Returns true (after notifying and publishing) only when the value changed.
        /// </summary>
        public virtual bool SetValue(T value)
        {
            if (!SetProperty(ref _Value, value, nameof(Value)))
                return false;
            Publish();
            return true;
        }

        /// <summary>
        /// Publishes the current value again, so late subscribers get it.
        /// </summary>
        public virtual void Refresh()
        {
            Publish();
        }

        public void SetCanPublishEvents(bool value)
        {
            _CanPublishEvents = value;
        }

        private void Publish()
        {
            if (!_CanPublishEvents || EventAggregator == null)
                return;
            var args = new TEventArgs();
            args.Set(_Value, BoardNumber, Name, this);
            EventAggregator.GetEvent<TEvent>().Publish(args);
        }
    }
}
