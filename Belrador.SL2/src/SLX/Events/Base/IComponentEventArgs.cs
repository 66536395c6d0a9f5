using Belrador.MVVM.Events;

namespace Belrador.SLX.Events.Base
{
    /// <summary>
    /// Args of an event published by a Unicard component. Value and PropertyName (the component
    /// name) come from IGenericChangedEventArgs and are not declared again here, so reading them
    /// through a type parameter stays unambiguous.
    /// </summary>
    public interface IComponentEventArgs<T> : IGenericChangedEventArgs<T>
    {
        /// <summary>
        /// The number of the board whose component published the event.
        /// </summary>
        byte BoardNumber { get; }
    }
}
