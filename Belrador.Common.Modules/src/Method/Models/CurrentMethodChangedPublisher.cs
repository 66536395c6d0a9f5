/*
 * Publishes a CurrentMethodChangedEvent stamped with this publisher's filter, so only subscribers
 * created with an equal filter react.
 */
using Belrador.Common.Modules.Method.Events;
using Belrador.MVVM.Models.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Method.Models
{
    public sealed class CurrentMethodChangedPublisher : EventAggregatorBindableBase
    {
        /*FIELDS*****************************************************************************/
        private readonly string _Filter;

        /*CONSTRUCTORS***********************************************************************/
        public CurrentMethodChangedPublisher(IEventAggregator eventAggregator, string filter) : base(eventAggregator) => _Filter = filter;

        /*METHODS****************************************************************************/
        public void RaiseCurrentMethodChanged(string methodExtension)
        {
            // Nothing is published when EventAggregator is null. CallerMemberName fills the args'
            // propertyName with RaiseCurrentMethodChanged.
            EventAggregator?.GetEvent<CurrentMethodChangedEvent>().Publish(new CurrentMethodChangedEventArgs(methodExtension, _Filter));
        }
    }
}
