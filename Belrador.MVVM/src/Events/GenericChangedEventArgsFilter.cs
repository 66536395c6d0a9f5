namespace Belrador.MVVM.Events
{
    /// <summary>
    /// Changed-value arguments with a filter, which subscribers compare to their own to pick the
    /// events meant for them.
    /// </summary>
    public class GenericChangedEventArgs<TValue, TFilter> : GenericChangedEventArgs<TValue>
    {
        public GenericChangedEventArgs() : base()
        {
        }

        public GenericChangedEventArgs(TValue value, TFilter filter, string propertyName = null, object sender = null)
            : base(value, propertyName, sender)
        {
            Filter = filter;
        }

        public TFilter Filter { get; private set; }
    }
}
