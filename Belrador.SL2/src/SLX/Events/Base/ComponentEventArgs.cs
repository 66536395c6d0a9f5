namespace Belrador.SLX.Events.Base
{
    /// <summary>
    /// The common base of the SLX component event args: the value, the component name (as
    /// PropertyName) and the board number. The parameterless constructor is there for the new()
    /// constraint of the view-model bases.
    /// </summary>
    public class ComponentEventArgs<T> : PropertyChangedEventArgs, IComponentEventArgs<T>
    {
        private string _PropertyName;

        public ComponentEventArgs()
        {
        }

        public T Value { get; private set; }

        public byte BoardNumber { get; private set; }

        public object Sender { get; private set; }

        /// <summary>
        /// The name of the component that published the event.
        /// </summary>
        public override string PropertyName => _PropertyName;

        /// <summary>
        /// Fills args made with the parameterless constructor (used by the publishing components).
        /// </summary>
        internal void Set(T value, byte boardNumber, string propertyName, object sender)
        {
            Value = value;
            BoardNumber = boardNumber;
            _PropertyName = propertyName;
            Sender = sender;
        }
    }
}
