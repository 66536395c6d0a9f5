namespace Belrador.MVVM.Events
{
    /// <summary>
    /// Event arguments carrying a changed value and the name of what changed.
    /// </summary>
    public interface IGenericChangedEventArgs<T>
    {
        string PropertyName { get; }

        T Value { get; }
    }
}
