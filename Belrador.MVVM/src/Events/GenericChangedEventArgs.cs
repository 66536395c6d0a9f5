using System.ComponentModel;

namespace Belrador.MVVM.Events
{
    /// <summary>
    /// Property-changed arguments that also carry the new value and, optionally, the object that
    /// changed (null when not given).
    /// </summary>
    public class GenericChangedEventArgs<T> : PropertyChangedEventArgs, IGenericChangedEventArgs<T>
    {
        #region Fields

        private string _PropertyName;

        #endregion

        #region Constructors

        public GenericChangedEventArgs() : base(null)
        {
        }

        public GenericChangedEventArgs(T value, string propertyName = null, object sender = null) : base(propertyName)
        {
            Set(value, propertyName, sender);
        }

        #endregion

        #region Properties

        public override string PropertyName => _PropertyName;

        public object Sender { get; private set; }

        public T Value { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Fills an instance made with the parameterless constructor (publishers build
        /// arguments of a generic type that way).
        /// </summary>
        internal void Set(T value, string propertyName, object sender)
        {
            Value = value;
            _PropertyName = propertyName;
            Sender = sender;
        }

        #endregion
    }
}
