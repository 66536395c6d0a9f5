/*
 * From construction on, listens on the aggregator for DefaultMethodChangedEvent. It re-raises the
 * extension as a plain .NET event, but only for payloads whose filter equals its own.
 */
using Belrador.Common.Modules.Method.Events;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using System;

namespace Belrador.Common.Modules.Method.Models
{
    public sealed class DefaultMethodChangedSubscriber : EventAggregatorBindableBase
    {
        /*FIELDS*****************************************************************************/
        private readonly string _Filter;

        /*EVENTS*****************************************************************************/
        public event EventHandler<string> DefaultMethodChanged;

        /*CONSTRUCTORS***********************************************************************/
        public DefaultMethodChangedSubscriber(IEventAggregator eventAggregator, string filter) : base(eventAggregator)
        {
            _Filter = filter;
            SubscribeToDefaultMethodChanged();
        }

        /*METHODS****************************************************************************/
        private void OnDefaultMethodChangedCallBack(DefaultMethodChangedEventArgs e)
        {
            // The string comparison is ordinal and case-sensitive; a null filter matches only a
            // null filter.
            if (e.Filter == _Filter) RaiseDefaultMethodChanged(e.Value);
        }

        private void RaiseDefaultMethodChanged(string methodExtension)
        {
            DefaultMethodChanged?.Invoke(this, methodExtension);
        }

        private void SubscribeToDefaultMethodChanged()
        {
            // Prism's default subscription runs the handler on the publishing thread and holds the
            // subscriber weakly, so something else must keep this object referenced.
            EventAggregator?.GetEvent<DefaultMethodChangedEvent>().Subscribe(OnDefaultMethodChangedCallBack);
        }
    }
}
