/*
 * Publishes a DefaultMethodChangedEvent stamped with this publisher's filter, so only subscribers
 * created with an equal filter react.
 */
using Belrador.Common.Modules.Method.Events;
using Belrador.MVVM.Models.Base;
using Prism.Events;

namespace Belrador.Common.Modules.Method.Models
{
    public sealed class DefaultMethodChangedPublisher : EventAggregatorBindableBase
    {
        /*FIELDS*****************************************************************************/
        private readonly string _Filter;

        /*CONSTRUCTORS***********************************************************************/
        public DefaultMethodChangedPublisher(IEventAggregator eventAggregator, string filter) : base(eventAggregator) => _Filter = filter;

        /*METHODS****************************************************************************/
        public void RaiseDefaultMethodChanged(string methodExtension)
        {
            // Nothing is published when EventAggregator is null. CallerMemberName fills the args'
            // propertyName with RaiseDefaultMethodChanged.
            EventAggregator?.GetEvent<DefaultMethodChangedEvent>().Publish(new DefaultMethodChangedEventArgs(methodExtension, _Filter));
        }
    }
}
